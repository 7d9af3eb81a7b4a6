/*
 * During Step 1, any vehicle entering this trigger is reported to the CheckMain on the object
 * named "Mission".
 */
using UnityEngine;

public class GrassTouched : MonoBehaviour {

	private CheckMain myCheckmain;


	void Awake () {
		myCheckmain = (CheckMain)GameObject.Find ("Mission").GetComponent (typeof(CheckMain));

	}
	


	void OnTriggerEnter(Collider check){

		if (Config.Step != 1)
			return;

        if (check.gameObject.layer == 8) { //vehicle 
            myCheckmain.TouchCone();
		}
	}
}
