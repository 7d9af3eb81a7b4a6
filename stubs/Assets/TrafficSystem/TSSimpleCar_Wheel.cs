// Replacement for the traffic-system asset's wheel: rolls its car by the torques and steer angle its WheelCollider keeps (TSAntiRollBar names this type).
using UnityEngine;

/// <summary>
/// Sits beside a WheelCollider of a traffic car, whose TSSimpleCar (or ArrestAiController through
/// it) sets the wheel's motorTorque, brakeTorque and steerAngle. While the car's body is not
/// kinematic, each wheel adds its part: motor torque / radius pushes the car along its heading,
/// brake torque / radius slows it to a stop, a steered wheel turns the car as a bicycle about the
/// farthest axle (its turn shared with the other wheels of its axle), and the tyre takes out its
/// share of the sideways slip.
/// </summary>
public class TSSimpleCar_Wheel : MonoBehaviour
{
	// Sideways slip the car's tyres take out per second, all wheels together.
	public float grip = 20f;

	WheelCollider wheel;
	Rigidbody body;
	int wheelCount;
	int axleCount;
	float wheelbase;

	void Awake()
	{
		wheel = GetComponent<WheelCollider>();
		body = wheel.attachedRigidbody;
		WheelCollider[] all = body.GetComponentsInChildren<WheelCollider>(true);
		float z = Along(transform);
		wheelCount = all.Length;
		foreach (WheelCollider w in all)
		{
			float d = Mathf.Abs(Along(w.transform) - z);
			if (d < 0.1f)
				axleCount++;
			wheelbase = Mathf.Max(wheelbase, d);
		}
	}

	float Along(Transform t)
	{
		return body.transform.InverseTransformPoint(t.position).z;
	}

	void FixedUpdate()
	{
		if (body.isKinematic)
			return;
		float dt = Time.fixedDeltaTime;
		Transform car = body.transform;
		Vector3 velocity = body.velocity;
		float speed = Vector3.Dot(velocity, car.forward);
		Vector3 slip = velocity - car.forward * speed;

		float perMass = dt / (wheel.radius * body.mass);
		speed += wheel.motorTorque * perMass;
		speed = Mathf.MoveTowards(speed, 0f, wheel.brakeTorque * perMass);
		if (wheel.steerAngle != 0f && wheelbase > 0f)
		{
			float yaw = speed * Mathf.Tan(wheel.steerAngle * Mathf.Deg2Rad) / wheelbase * Mathf.Rad2Deg / axleCount;
			car.Rotate(0f, yaw * dt, 0f);
		}
		slip *= Mathf.Clamp01(1f - grip * dt / wheelCount);
		body.velocity = car.forward * speed + slip;
	}
}
