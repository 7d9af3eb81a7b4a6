/*
 * Pickup that hides itself and scores on its parent's ParkingMain when a layer 8 collider enters
 * its trigger.
 */
using UnityEngine;

public class ParkingStar : MonoBehaviour
{
	ParkingMain myMission;
	
	void Start () {
        myMission = (ParkingMain)transform.parent.GetComponent(typeof(ParkingMain));
	}
	
	void OnTriggerEnter (Collider check) {
		if(check.gameObject.layer==8) {
			gameObject.SetActive(false);
			myMission.getStar();
		}
	}
	
}
