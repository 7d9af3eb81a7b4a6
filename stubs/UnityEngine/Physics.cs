// Stand-in for the Unity engine: plain physics: the fixed step (bodies, trigger and collision messages) and raycasts against collider bounds.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine {
	public struct RaycastHit {
		public Vector3 point;
		public Vector3 normal;
		public float distance;
		/// <summary>
		/// Unity gives the mesh UV at the hit, and zero when the hit collider is not a
		/// MeshCollider; this stub fills it for every hit, from the hit point's place across the
		/// box face.
		/// </summary>
		public Vector2 textureCoord;	// place of the hit across the hit face, 0-1
		public Collider collider;

		public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }

		public Transform transform {
			get {
				if (collider == null) return null;
				Rigidbody body = collider.attachedRigidbody;
				return body != null ? body.transform : collider.transform;
			}
		}
	}

	public struct ContactPoint {
		Vector3 _point, _normal;
		Collider _thisCollider, _otherCollider;

		internal ContactPoint(Vector3 point, Vector3 normal, Collider thisCollider, Collider otherCollider) {
			_point = point;
			_normal = normal;
			_thisCollider = thisCollider;
			_otherCollider = otherCollider;
		}

		public Vector3 point { get { return _point; } }
		public Vector3 normal { get { return _normal; } }
		public Collider thisCollider { get { return _thisCollider; } }
		public Collider otherCollider { get { return _otherCollider; } }
	}

	// What one side is told about the other: the other's collider and body, the contact, the relative velocity.
	public class Collision {
		public Collider collider { get; private set; }
		public Rigidbody rigidbody { get; private set; }
		public ContactPoint[] contacts { get; private set; }
		public Vector3 relativeVelocity { get; private set; }

		public GameObject gameObject { get { return rigidbody != null ? rigidbody.gameObject : collider.gameObject; } }
		public Transform transform { get { return rigidbody != null ? rigidbody.transform : collider.transform; } }

		internal Collision(Collider other, Rigidbody otherBody, ContactPoint[] contacts, Vector3 relativeVelocity) {
			collider = other;
			rigidbody = otherBody;
			this.contacts = contacts;
			this.relativeVelocity = relativeVelocity;
		}
	}

	public static class Physics {
		internal const int DefaultRaycastLayers = ~(1 << 2);	// all but "Ignore Raycast"

		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		sealed class PairComparer : IEqualityComparer<(Collider, Collider)> {
			public bool Equals((Collider, Collider) a, (Collider, Collider) b) {
				return ReferenceEquals(a.Item1, b.Item1) && ReferenceEquals(a.Item2, b.Item2);
			}
			public int GetHashCode((Collider, Collider) p) {
				return RuntimeHelpers.GetHashCode(p.Item1) * 31 + RuntimeHelpers.GetHashCode(p.Item2);
			}
		}

		// Overlapping pairs of the last step, with whether the pair is a trigger pair.
		static Dictionary<(Collider, Collider), bool> pairs = new Dictionary<(Collider, Collider), bool>(new PairComparer());

		// Enabled colliders (not wheels) of active scene objects.
		internal static List<Collider> LiveColliders() {
			List<Collider> list = new List<Collider>();
			List<GameObject> all = GameObject.allObjects;
			for (int i = 0; i < all.Count; i++) {
				GameObject go = all[i];
				if (go == null || go.isTemplate || !go.activeInHierarchy) continue;
				foreach (Collider c in go.GetComponents<Collider>())
					if (c != null && c.enabled && !(c is WheelCollider)) list.Add(c);
			}
			return list;
		}

		// One fixed step: move the bodies, then send trigger and collision messages for overlapping pairs.
		internal static void Simulate(float dt) {
			// Bodies move only by their own velocities, and overlapping pairs are reported but
			// never pushed apart, unlike Unity, which resolves collisions between bodies.
			List<GameObject> all = GameObject.allObjects;
			List<Rigidbody> bodies = new List<Rigidbody>();
			for (int i = 0; i < all.Count; i++) {
				GameObject go = all[i];
				if (go == null || go.isTemplate || !go.activeInHierarchy) continue;
				Rigidbody body = go.GetComponent<Rigidbody>();
				if (body != null) bodies.Add(body);
			}
			foreach (Rigidbody body in bodies) body.Step(dt);

			List<Collider> colliders = LiveColliders();
			int n = colliders.Count;
			Rigidbody[] owners = new Rigidbody[n];
			Bounds[] boxes = new Bounds[n];
			for (int i = 0; i < n; i++) {
				owners[i] = colliders[i].attachedRigidbody;
				boxes[i] = colliders[i].bounds;
			}
			Dictionary<(Collider, Collider), bool> now = new Dictionary<(Collider, Collider), bool>(new PairComparer());
			List<(int, int)> found = new List<(int, int)>();
			for (int i = 0; i < n; i++) {
				for (int j = i + 1; j < n; j++) {
					Rigidbody ra = owners[i], rb = owners[j];
					if (ra == null && rb == null || ReferenceEquals(ra, rb)) continue;
					bool trigger = colliders[i].isTrigger || colliders[j].isTrigger;
					// Collisions need a body that is not kinematic; triggers need any body.
					if (!trigger && (ra == null || ra.isKinematic) && (rb == null || rb.isKinematic)) continue;
					// Overlap is tested on axis-aligned bounds, so rotated or non-box colliders
					// can touch here when their real shapes do not, unlike Unity, which tests the
					// actual shapes.
					if (!boxes[i].Intersects(boxes[j])) continue;
					now[(colliders[i], colliders[j])] = trigger;
					found.Add((i, j));
				}
			}

			Dictionary<(Collider, Collider), bool> before = pairs;
			pairs = now;
			foreach ((int i, int j) in found) {
				Collider a = colliders[i], b = colliders[j];
				bool stay = before.Remove((a, b)) | before.Remove((b, a));
				string phase = stay ? "Stay" : "Enter";
				if (now[(a, b)]) {
					Deliver(a, "OnTrigger" + phase, b);
					Deliver(b, "OnTrigger" + phase, a);
				} else {
					Vector3 point, normal;
					// Each collision message carries one contact point built from the two bounds,
					// whereas Unity computes contacts from the colliders' shapes and can report
					// several.
					Contact(boxes[i], boxes[j], out point, out normal);
					Deliver(a, "OnCollision" + phase, MakeCollision(a, b, new[] { new ContactPoint(point, normal, a, b) }));
					Deliver(b, "OnCollision" + phase, MakeCollision(b, a, new[] { new ContactPoint(point, -normal, b, a) }));
				}
			}
			// Pairs no longer overlapping get Exit; pairs whose collider is gone, disabled or inactive are dropped.
			HashSet<Collider> live = new HashSet<Collider>(colliders);
			foreach (KeyValuePair<(Collider, Collider), bool> ended in before) {
				Collider a = ended.Key.Item1, b = ended.Key.Item2;
				if (!live.Contains(a) || !live.Contains(b)) continue;
				if (ended.Value) {
					Deliver(a, "OnTriggerExit", b);
					Deliver(b, "OnTriggerExit", a);
				} else {
					Deliver(a, "OnCollisionExit", MakeCollision(a, b, new ContactPoint[0]));
					Deliver(b, "OnCollisionExit", MakeCollision(b, a, new ContactPoint[0]));
				}
			}
		}

		static Collision MakeCollision(Collider self, Collider other, ContactPoint[] contacts) {
			Rigidbody mine = self.attachedRigidbody, theirs = other.attachedRigidbody;
			Vector3 v = (theirs != null ? theirs.velocity : Vector3.zero) - (mine != null ? mine.velocity : Vector3.zero);
			return new Collision(other, theirs, contacts, v);
		}

		// To the collider's GameObject, and to its body's GameObject when that is another (a parent).
		static void Deliver(Collider self, string message, object arg) {
			GameObject own = self.gameObject;
			if (own != null && own.activeInHierarchy) own.SendMessageAll(message, arg);
			Rigidbody body = self.attachedRigidbody;
			if (body != null && !ReferenceEquals(body.gameObject, own) && body.gameObject.activeInHierarchy)
				body.gameObject.SendMessageAll(message, arg);
		}

		// The point between the two centres clamped into the overlap; the normal along the axis of least overlap, toward a.
		static void Contact(Bounds a, Bounds b, out Vector3 point, out Vector3 normal) {
			Vector3 amin = a.min, amax = a.max, bmin = b.min, bmax = b.max, ac = a.center, bc = b.center;
			float[] p = new float[3];
			float best = float.PositiveInfinity;
			normal = Vector3.up;
			for (int k = 0; k < 3; k++) {
				float lo = Math.Max(Axis(amin, k), Axis(bmin, k)), hi = Math.Min(Axis(amax, k), Axis(bmax, k));
				p[k] = Mathf.Clamp((Axis(ac, k) + Axis(bc, k)) * 0.5f, lo, hi);
				if (hi - lo < best) {
					best = hi - lo;
					float sign = Axis(ac, k) >= Axis(bc, k) ? 1f : -1f;
					normal = new Vector3(k == 0 ? sign : 0f, k == 1 ? sign : 0f, k == 2 ? sign : 0f);
				}
			}
			point = new Vector3(p[0], p[1], p[2]);
		}

		static float Axis(Vector3 v, int k) {
			return k == 0 ? v.x : k == 1 ? v.y : v.z;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) {
			return Cast(ray.origin, ray.direction, maxDistance, layerMask, null, false, out hitInfo);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) {
			return Cast(origin, direction, maxDistance, layerMask, null, false, out hitInfo);
		}

		// Nearest collider box the ray enters within maxDistance (a ray starting inside a box does not hit it).
		internal static bool Cast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask, Rigidbody skipBody, bool skipTriggers, out RaycastHit hit) {
			hit = new RaycastHit();
			float length = direction.magnitude;
			if (length < 1e-8f) return false;
			Vector3 dir = direction / length;
			bool found = false;
			foreach (Collider c in LiveColliders()) {
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				if (skipTriggers && c.isTrigger) continue;
				if (skipBody != null && ReferenceEquals(c.attachedRigidbody, skipBody)) continue;
				// The ray is tested against the collider's axis-aligned bounds, not its shape as
				// in Unity, so a rotated box is hit on its enlarged box and the normal is always
				// along a world axis.
				Bounds box = c.bounds;
				float t;
				int axis;
				if (!EnterBox(box, origin, dir, out t, out axis) || t > maxDistance || found && t >= hit.distance) continue;
				found = true;
				Vector3 p = origin + dir * t;
				float sign = Axis(dir, axis) > 0f ? -1f : 1f;
				int u = axis == 0 ? 2 : 0, v = axis == 1 ? 2 : 1;
				hit.point = p;
				hit.distance = t;
				hit.normal = new Vector3(axis == 0 ? sign : 0f, axis == 1 ? sign : 0f, axis == 2 ? sign : 0f);
				hit.textureCoord = new Vector2(Across(box, p, u), Across(box, p, v));
				hit.collider = c;
			}
			return found;
		}

		static float Across(Bounds box, Vector3 p, int k) {
			float size = Axis(box.size, k);
			return size > 0f ? Mathf.Clamp((Axis(p, k) - Axis(box.min, k)) / size, 0f, 1f) : 0f;
		}

		// Slab test: distance where the ray enters the box, and the axis of the face it enters by.
		static bool EnterBox(Bounds box, Vector3 o, Vector3 d, out float enter, out int axis) {
			Vector3 min = box.min, max = box.max;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			enter = 0f;
			axis = -1;
			for (int k = 0; k < 3; k++) {
				float ok = Axis(o, k), dk = Axis(d, k), lo = Axis(min, k), hi = Axis(max, k);
				if (Math.Abs(dk) < 1e-9f) {
					if (ok < lo || ok > hi) return false;
					continue;
				}
				float t1 = (lo - ok) / dk, t2 = (hi - ok) / dk;
				if (t1 > t2) {
					float swap = t1;
					t1 = t2;
					t2 = swap;
				}
				if (t1 > near) {
					near = t1;
					axis = k;
				}
				if (t2 < far) far = t2;
				if (near > far) return false;
			}
			if (axis < 0 || near < 0f) return false;
			enter = near;
			return true;
		}
	}
}
