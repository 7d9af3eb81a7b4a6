/*
 * Pickup that hides itself and calls getStar on the ParcoursMain of its direct parent when a layer
 * 8 collider enters.
 */
using UnityEngine;

public class ParcoursStar : MonoBehaviour
{
	ParcoursMain myWaterLand;

    void Start() {
        myWaterLand = (ParcoursMain)transform.parent.GetComponent(typeof(ParcoursMain));
	}

	void OnTriggerEnter (Collider check) {
		if(check.gameObject.layer==8) {
			// Deactivating stops further trigger calls, so each pickup counts once.
			gameObject.SetActive(false);
			myWaterLand.getStar();
		}
	}

}
