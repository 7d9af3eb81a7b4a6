/*
 * Turns its kinematic rigidbody into a simulated one on the first collision with a layer 8 object.
 */
using UnityEngine;

public class BeginKine : MonoBehaviour {

	void OnCollisionEnter(Collision check){
	
		if(check.gameObject.layer==8){//WORLD
		
			if(GetComponent<Rigidbody>().isKinematic){
				GetComponent<Rigidbody>().isKinematic=false;
			}
		}
	}

}
