// Stand-in for the Unity engine: plain physics colliders: boxes in the world from their transform, and wheels that keep their torques.
using System;

namespace UnityEngine {
	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;

		internal virtual Vector3 localCenter { get { return Vector3.zero; } }
		internal virtual Vector3 localSize { get { return Vector3.one; } }

		// The Rigidbody on this GameObject or the nearest parent.
		public Rigidbody attachedRigidbody {
			get {
				for (Transform t = transform; t != null; t = t.parent) {
					Rigidbody body = t.GetComponent<Rigidbody>();
					if (body != null) return body;
				}
				return null;
			}
		}

		// The axis-aligned box around the rotated and scaled local box.
		public Bounds bounds {
			get {
				Transform t = transform;
				Vector3 s = t.lossyScale;
				Vector3 h = localSize * 0.5f;
				Quaternion r = t.rotation;
				Vector3 ax = r * new Vector3(h.x * s.x, 0f, 0f);
				Vector3 ay = r * new Vector3(0f, h.y * s.y, 0f);
				Vector3 az = r * new Vector3(0f, 0f, h.z * s.z);
				Vector3 extents = new Vector3(
					Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x),
					Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y),
					Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
				return new Bounds(t.TransformPoint(localCenter), extents * 2f);
			}
		}
	}

	public class BoxCollider : Collider {
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal override Vector3 localCenter { get { return center; } }
		internal override Vector3 localSize { get { return size; } }
	}

	// Taken as the unit box of its transform.
	public class MeshCollider : Collider {
		public Mesh sharedMesh;
	}

	public struct WheelHit {
		public Vector3 point;
		public float sidewaysSlip;
	}

	// Keeps its torques and steer angle (they move nothing); rpm and slip come from its body's velocity.
	// Wheels take no part in trigger/collision messages or raycasts.
	public class WheelCollider : Collider {
		public float motorTorque;
		public float brakeTorque;
		public float steerAngle;
		public float radius = 0.5f;
		public float suspensionDistance = 0.3f;
		public Vector3 center = Vector3.zero;

		internal override Vector3 localCenter { get { return center; } }
		internal override Vector3 localSize { get { return Vector3.one * (2f * radius); } }

		public float rpm {
			get {
				Rigidbody body = attachedRigidbody;
				if (body == null || radius <= 0f) return 0f;
				float speed = Vector3.Dot(body.velocity, Steered(transform.forward));
				return speed / (2f * Mathf.PI * radius) * 60f;
			}
		}

		// True when a non-trigger collider of another body lies within suspension + radius below the wheel.
		public bool GetGroundHit(out WheelHit hit) {
			hit = new WheelHit();
			Transform t = transform;
			Rigidbody body = attachedRigidbody;
			RaycastHit ground;
			if (!Physics.Cast(t.TransformPoint(center), -t.up, suspensionDistance + radius, Physics.DefaultRaycastLayers, body, true, out ground)) return false;
			hit.point = ground.point;
			if (body != null) hit.sidewaysSlip = Vector3.Dot(body.velocity, Steered(t.right));
			return true;
		}

		Vector3 Steered(Vector3 direction) {
			return Quaternion.AngleAxis(steerAngle, transform.up) * direction;
		}
	}
}
