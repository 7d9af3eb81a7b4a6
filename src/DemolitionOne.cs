/*
 * Reacts once to a trigger entry by a layer-8 collider: it sets isDead, notifies the
 * DemolitionCount on the "Mission" object, plays its audio and may spawn an explosion one unit
 * above itself.
 */
using UnityEngine;

public class DemolitionOne : MonoBehaviour {

	public Transform balloonExplode;
	DemolitionCount myDemoCount;
	public bool isDead=false;
	
	// Use this for initialization
	void Start () {
		myDemoCount=(DemolitionCount)GameObject.Find("Mission").GetComponent(typeof(DemolitionCount));
		isDead=false;
	}
	

	void OnTriggerEnter(Collider check)
	{
		if(check.gameObject.layer==8 && !isDead)
		{
			isDead=true;
			myDemoCount.touchObject();
			GetComponent<AudioSource>().Play();
			if(balloonExplode!=null)
			Instantiate(balloonExplode, transform.position+Vector3.up*1.0f,transform.rotation);
		}
	}
}
