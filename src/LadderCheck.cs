using UnityEngine;

public class LadderCheck : MonoBehaviour {
	
	RescueHeli myMission;
	private Transform myHeli;
	public Transform Fleches;
	private Vector3 tmp = Vector3.zero;
	
	// Use this for initialization
	void Start () {
		myMission = transform.parent.GetComponent<RescueHeli>();
		myHeli = GameObject.Find("Player").transform;
	}
	
	void Update(){
		// met bien les flèches à plat pour faciliter l'embarquement
		tmp.y = myHeli.eulerAngles.y;
		Fleches.eulerAngles = tmp;
	}
	
	public void OnTriggerEnter (Collider other) {
		// check if the player's body reaches the ladder check
		if(other.gameObject.layer == 8 && other.CompareTag("Body")){
			myMission.EnterLadderCheck();
		}
	}		
}
