using UnityEngine;

/// <summary>
/// Spins an AI helicopter rotor around its local X axis, in degrees per second.
/// </summary>
public class HeliRotateX : MonoBehaviour {

	Transform thisTransform;
	protected Vector3 axis = Vector3.right;
	public float speed = 1;
	public float initSpeed = 800;

	void Awake () {
		thisTransform = transform;
	}

	void Update () {
		thisTransform.Rotate(axis * speed * Time.deltaTime);
	}

	/// <summary>
	/// Offset from initSpeed by a lift force of -1..1: setSpeed(1) with initSpeed 800 gives 1000
	/// degrees per second, as the player's rotors get force * 200.
	/// </summary>
	public void setSpeed (float s) {
		speed = initSpeed + s * 200;
	}

	public void setSpeedAbs (float s) {
		speed = s;
	}

	public float getSpeed () {
		return speed;
	}
}
