/*
 * Adds extra downward acceleration each physics step unless the body is kinematic.
 */
using UnityEngine;

public class AddGravity : MonoBehaviour {


	void FixedUpdate () {

		if (!GetComponent<Rigidbody>().isKinematic){
			GetComponent<Rigidbody>().AddForce (-Vector3.up * 8f , ForceMode.Acceleration);
		}


	}
}
