// Stand-in for the Unity engine: plain physics bodies: Rigidbody (forces, drag, integration each fixed step), ForceMode, RigidbodyConstraints, joints.
using System;

namespace UnityEngine {
	public enum ForceMode {
		Force = 0,
		Impulse = 1,
		VelocityChange = 2,
		Acceleration = 5
	}

	[Flags]
	public enum RigidbodyConstraints {
		None = 0,
		FreezeRotationX = 16,
		FreezeRotationY = 32,
		FreezeRotationZ = 64
	}

	// Moves its transform by velocity and angularVelocity each fixed step (Physics.Simulate).
	// No gravity pull and no collision response. Torques act as if the inertia were the mass.
	public class Rigidbody : Component {
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1f;
		public float drag = 0f;
		public float angularDrag = 0.05f;
		public bool isKinematic;
		public bool useGravity = true;
		public RigidbodyConstraints constraints;
		public Vector3 centerOfMass;

		const float MaxAngularSpeed = 7f;	// Unity's default maxAngularVelocity, in rad/s

		// Changes asked for since the last step: per second (Force, Acceleration) and at once (Impulse, VelocityChange).
		Vector3 linearRate, linearKick, angularRate, angularKick;

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) {
			Push(force, mode, ref linearRate, ref linearKick);
		}

		public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) {
			AddForce(new Vector3(x, y, z), mode);
		}

		public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) {
			AddForce(transform.TransformDirection(force), mode);
		}

		public void AddRelativeForce(float x, float y, float z, ForceMode mode = ForceMode.Force) {
			AddRelativeForce(new Vector3(x, y, z), mode);
		}

		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) {
			Push(torque, mode, ref angularRate, ref angularKick);
		}

		public void AddTorque(float x, float y, float z, ForceMode mode = ForceMode.Force) {
			AddTorque(new Vector3(x, y, z), mode);
		}

		public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force) {
			AddTorque(transform.TransformDirection(torque), mode);
		}

		public void AddRelativeTorque(float x, float y, float z, ForceMode mode = ForceMode.Force) {
			AddRelativeTorque(new Vector3(x, y, z), mode);
		}

		public void MovePosition(Vector3 position) {
			transform.position = position;
		}

		public void MoveRotation(Quaternion rotation) {
			transform.rotation = rotation;
		}

		void Push(Vector3 v, ForceMode mode, ref Vector3 rate, ref Vector3 kick) {
			float m = Mathf.Max(mass, 1e-7f);
			switch (mode) {
			case ForceMode.Force: rate += v / m; break;
			case ForceMode.Acceleration: rate += v; break;
			case ForceMode.Impulse: kick += v / m; break;
			default: kick += v; break;
			}
		}

		// One fixed step: pending forces into the velocities, drag, frozen axes, then the transform.
		internal void Step(float dt) {
			Vector3 dv = linearKick + linearRate * dt;
			Vector3 dw = angularKick + angularRate * dt;
			linearRate = linearKick = angularRate = angularKick = Vector3.zero;
			if (isKinematic) return;
			velocity = (velocity + dv) * (1f / (1f + drag * dt));
			angularVelocity = (angularVelocity + dw) * (1f / (1f + angularDrag * dt));
			if ((constraints & RigidbodyConstraints.FreezeRotationX) != 0) angularVelocity.x = 0f;
			if ((constraints & RigidbodyConstraints.FreezeRotationY) != 0) angularVelocity.y = 0f;
			if ((constraints & RigidbodyConstraints.FreezeRotationZ) != 0) angularVelocity.z = 0f;
			float w = angularVelocity.magnitude;
			if (w > MaxAngularSpeed) {
				angularVelocity = angularVelocity * (MaxAngularSpeed / w);
				w = MaxAngularSpeed;
			}
			Transform t = transform;
			t.position = t.position + velocity * dt;
			if (w > 0f) t.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, angularVelocity / w) * t.rotation;
		}
	}

	// Joints keep the body they connect to; they do not hold the bodies together.
	public class Joint : Component {
		public Rigidbody connectedBody;
	}

	public class FixedJoint : Joint {
	}

	public class HingeJoint : Joint {
	}
}
