using UnityEngine;

public class NoFuel : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Destroys itself 1.8 seconds after Start, so nothing else has to remove it.
		Destroy(gameObject,1.8f);
	}

}
