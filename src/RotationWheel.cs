using UnityEngine;

public class RotationWheel : MonoBehaviour {

	Transform thisTransform;
	Vector3 direction = new Vector3 (1, 0, 0);
	float speed = 60;

	void Awake () {
		thisTransform = transform;
	}
	
	// Update is called once per frame
	void Update () {
		// Fixed 60 degrees per second about local X, independent of frame rate.
		thisTransform.Rotate(direction, speed * Time.deltaTime);		
	}
}
