using UnityEngine;

/// <summary>
/// Plain arcade physics for the AI cars. AICarController writes gasInput (already signed by
/// direction), steerInput and brakeInput; each physics step they become the Rigidbody's velocity
/// along the car's heading and its yaw rate. SimpleCarWheel reads speed and the front wheels'
/// steerAngle to pose the wheel meshes.
/// </summary>
public class SimpleCarPhysic : MonoBehaviour
{
	public float speed;             // km/h
	public int direction = 1;       // 1 forward, -1 reverse
	public float gasInput;          // -1..1
	public float steerInput;        // -1..1
	public float brakeInput;        // 0..1; a forced brake (200) stops the car at once
	public WheelCollider[] FrontWheels;
	public AudioSource audioSource;

	public float acceleration = 8f;         // m/s per second at full gas
	public float brakeDeceleration = 12f;   // m/s per second at full brake
	public float maxSteerAngle = 35f;
	public float wheelBase = 2.6f;

	Rigidbody rigid;
	Transform thisTransform;

	void Awake ()
	{
		rigid = GetComponent<Rigidbody>();
		thisTransform = transform;
	}

	void FixedUpdate ()
	{
		float dt = Time.fixedDeltaTime;
		Vector3 local = thisTransform.InverseTransformDirection(rigid.velocity);
		local.z += gasInput * acceleration * dt;
		// The brake only takes speed away; it never pushes the car the other way.
		float brake = brakeInput * brakeDeceleration * dt;
		if (Mathf.Abs(local.z) <= brake)
			local.z = 0;
		else
			local.z -= Mathf.Sign(local.z) * brake;
		// The tyres hold the car on its heading, so it never slides sideways.
		local.x = 0;
		rigid.velocity = thisTransform.TransformDirection(local);

		float steerAngle = steerInput * maxSteerAngle;
		for (int i = 0; i < FrontWheels.Length; i++)
			FrontWheels[i].steerAngle = steerAngle;
		// Yaw rate of a car turning on its front wheels: forward speed / wheelBase * tan(steer).
		// In reverse it turns the other way, as a real car does.
		float a = steerAngle * Mathf.Deg2Rad;
		rigid.angularVelocity = thisTransform.up * (local.z / wheelBase * Mathf.Sin(a) / Mathf.Cos(a));

		speed = rigid.velocity.magnitude * 3.6f;
		if (audioSource)
			audioSource.pitch = 0.8f + speed / 120f;
	}
}
