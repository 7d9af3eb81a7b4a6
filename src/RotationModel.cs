/*
 * Spins the object every frame around the given axis, at degrees per second that callers set
 * either directly or as an offset from a base speed.
 */
using UnityEngine;

public class RotationModel : MonoBehaviour {

	Transform thisTransform;
	public Vector3 direction = new Vector3 (0, 1, 0);
	public float speed = 1;
	public float initSpeed = 800;

	void Awake () {
		thisTransform = transform;
	}
	
	// Update is called once per frame
	void Update () {
		thisTransform.Rotate(direction, speed * Time.deltaTime);		
	}

	public void setSpeed(float s) {
		// Offset from initSpeed: with the default 800, s = 200 gives 1000.
		speed = initSpeed + s;
	}

	public void setSpeedAbs(float s) {
		speed = s;
	}
}
