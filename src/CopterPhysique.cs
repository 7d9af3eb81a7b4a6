using UnityEngine;

/// <summary>
/// Older helicopter physics, driven by PlayerMoveCopter. setForce channels: 1 turn, 2 altitude,
/// 3 forward, 4 strafe, each from -1 to 1. A channel's speed moves toward force times its maximum
/// by REACTIVITY maxima per second. The body model leans toward the goals of setGoalRotY (roll)
/// and setGoalRotZ (pitch).
/// </summary>
public class CopterPhysique : MonoBehaviour {

	// 1 while landed: the body stays kinematic and does not move until PlayerMoveCopter lifts off.
	public int Atterissage = 1;
	public Transform modelHeli;

	public float MAXSPEED_ROTATION = 49f;
	public float MAXSPEED_ALTITUDE = 7.7f;
	public float MAXSPEED_TRANSLATION = 8.8f;
	public float MAXSPEED_STRAFE = 7.2f;
	public float REACTIVITY = 2f;
	public float MAX_ROTATION_Y = 13f;
	public float MAX_ROTATION_Z = 14f;
	public float SPEED_ROTATION_MODEL = 20f;

	private Rigidbody thisRigidbody;
	private Transform thisTransform;
	private float[] force = new float[5];
	private float[] vitesse = new float[5];
	private float goalRotY, goalRotZ, rotY, rotZ;

	void Start () {
		thisRigidbody = GetComponent<Rigidbody>();
		thisTransform = transform;
	}

	void FixedUpdate () {
		float dt = Time.fixedDeltaTime;
		vitesse[1] = approach(vitesse[1], force[1] * MAXSPEED_ROTATION, MAXSPEED_ROTATION * REACTIVITY * dt);
		vitesse[2] = approach(vitesse[2], force[2] * MAXSPEED_ALTITUDE, MAXSPEED_ALTITUDE * REACTIVITY * dt);
		vitesse[3] = approach(vitesse[3], force[3] * MAXSPEED_TRANSLATION, MAXSPEED_TRANSLATION * REACTIVITY * dt);
		vitesse[4] = approach(vitesse[4], force[4] * MAXSPEED_STRAFE, MAXSPEED_STRAFE * REACTIVITY * dt);

		if (Atterissage == 1 || thisRigidbody.isKinematic)
			return;

		thisTransform.Rotate(0, vitesse[1] * dt, 0);
		// Forward follows the heading on the ground plane; strafe is at a right angle to it.
		float yaw = thisTransform.eulerAngles.y * Mathf.Deg2Rad;
		float sin = Mathf.Sin(yaw);
		float cos = Mathf.Cos(yaw);
		thisRigidbody.velocity = new Vector3(vitesse[3] * sin + vitesse[4] * cos, vitesse[2], vitesse[3] * cos - vitesse[4] * sin);
	}

	void Update () {
		float step = SPEED_ROTATION_MODEL * Time.deltaTime;
		rotY = approach(rotY, goalRotY, step);
		rotZ = approach(rotZ, goalRotZ, step);
		modelHeli.localEulerAngles = new Vector3(rotZ, 0, -rotY);
	}

	private float approach (float v, float goal, float step) {
		if (v < goal)
			return Mathf.Min(v + step, goal);
		return Mathf.Max(v - step, goal);
	}

	public void setForce (int axis, float f) {
		if (axis >= 1 && axis <= 4)
			force[axis] = f;
	}

	public void setGoalRotY (float roll) {
		goalRotY = Mathf.Clamp(roll * 19, -MAX_ROTATION_Y, MAX_ROTATION_Y);
	}

	public void setGoalRotZ (float pitch) {
		goalRotZ = Mathf.Clamp(pitch * 25, -MAX_ROTATION_Z, MAX_ROTATION_Z);
	}
}
