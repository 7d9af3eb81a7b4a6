/*
 * Pins firstJoin 0.2 units above the PlayerLadder object and tracks whether the bucket is in
 * water. In steps 2 and 6 the joint is handed to physics and stops following.
 */
using UnityEngine;

public class Bucket : MonoBehaviour {

	public bool isWatter;

	float newY;
	float lastY;

	// Use this for initialization
	Transform thisT;

	public Transform firstJoin;

	Transform Target;


	void Awake () {

		thisT=transform;

		Target=GameObject.Find("PlayerLadder").transform;


	}
	
	// Update is called once per frame
	void FixedUpdate () {

		if(Config.Step == 2 ||Config.Step == 6){
			if(firstJoin.GetComponent<Rigidbody>().isKinematic){
				firstJoin.GetComponent<Rigidbody>().isKinematic=false;
			}
			return;
		}

		lastY=newY;
		newY=thisT.position.y;

		firstJoin.position=Target.position+Vector3.up*0.2f;
		firstJoin.rotation=Target.rotation;

	}

	void OnTriggerEnter(Collider check){
	
		if(check.gameObject.layer==4){//EAU
			isWatter=true;
		}
	}

	/// <summary>
	/// Leaving water clears isWatter only if the bucket rose over the last tracked step, so a
	/// sideways or downward exit leaves it set.
	/// </summary>
	void OnTriggerExit(Collider check){
	
		if(check.gameObject.layer==4){//EAU
			
			if(newY>lastY){
				isWatter=false;
			}
		}

	}
}
