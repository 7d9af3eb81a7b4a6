// Replacement for the RCC car-controller asset: plain arcade driving of the car's Rigidbody from the inputs CarPhysics sets.
using UnityEngine;

/// <summary>
/// Speeds are in km/h. Negative gas with brake slows the car while it rolls forward and reverses it
/// once it has (nearly) stopped, as CarPhysics.InputMotor(-1) expects.
/// </summary>
[RequireComponent(typeof(Rigidbody))]
public class RCC_CarControllerV3 : MonoBehaviour
{
	public float gasInput;
	public float brakeInput;
	public float steerInput;
	public float handbrakeInput;

	public float maxspeed = 220f;
	public float maximumBrideSpeed = 220f;

	public float antiRollFrontHorizontal = 3000f;
	public float antiRollRearHorizontal = 3000f;
	public bool applyCounterSteering;
	public bool useExhaustFlame = true;

	// Tyre models replaced by RCC_Customization.ChangeWheelsFromRes, and the smoke behind the wheels.
	public Transform[] wheelModels = new Transform[0];
	public ParticleSystem[] wheelSmokes = new ParticleSystem[0];

	const float acceleration = 8f;
	const float reverseAcceleration = 4f;
	const float maxReverseSpeed = 30f;
	const float brakeDeceleration = 20f;
	const float handbrakeDeceleration = 12f;
	const float maxTurnRate = 70f;

	Rigidbody rigid;

	void Awake()
	{
		rigid = GetComponent<Rigidbody>();
	}

	void FixedUpdate()
	{
		if (rigid.isKinematic)
			return;
		float dt = Time.fixedDeltaTime;
		Vector3 forward = transform.forward;
		Vector3 velocity = rigid.velocity;
		float speed = Vector3.Dot(velocity, forward);
		Vector3 lateral = velocity - forward * speed - Vector3.up * velocity.y;
		float cap = Mathf.Min(maxspeed, maximumBrideSpeed) / 3.6f;

		if (gasInput > 0f)
			speed = Mathf.Min(speed + acceleration * gasInput * dt, cap);
		if (brakeInput > 0f) {
			if (speed > 0.5f)
				speed = Mathf.Max(0f, speed - brakeDeceleration * brakeInput * dt);
			else if (gasInput < 0f)
				speed = Mathf.Max(speed + reverseAcceleration * gasInput * dt, -maxReverseSpeed / 3.6f);
		}
		if (handbrakeInput > 0f)
			speed = Mathf.MoveTowards(speed, 0f, handbrakeDeceleration * handbrakeInput * dt);
		if (speed > cap)
			speed = cap;

		// Turning grows with speed up to 10 m/s and follows the direction of travel.
		float turn = steerInput * maxTurnRate * Mathf.Clamp01(Mathf.Abs(speed) / 10f) * Mathf.Sign(speed);
		transform.Rotate(0f, turn * dt, 0f);

		// Sideways slip dies out quickly, more slowly in drift mode.
		float grip = RCC_Settings.Instance.behaviorType == RCC_Settings.BehaviorType.Drift ? 2f : 8f;
		lateral *= Mathf.Clamp01(1f - grip * dt);
		rigid.velocity = transform.forward * speed + lateral + Vector3.up * velocity.y;
	}
}
