// Stand-in for the Unity engine: Transform, the hierarchy with local and world position, rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public enum Space { World, Self }

	public class Transform : Component, IEnumerable {
		Vector3 localPos = Vector3.zero, localScl = Vector3.one;
		Quaternion localRot = Quaternion.identity;
		Transform parentTr;
		internal List<Transform> children = new List<Transform> ();

		protected Transform () { }

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Vector3 localScale { get { return localScl; } set { localScl = value; } }
		public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRot = Quaternion.Euler (value); } }

		public Vector3 position {
			get { return parentTr == null ? localPos : parentTr.TransformPoint (localPos); }
			set { localPos = parentTr == null ? value : parentTr.InverseTransformPoint (value); }
		}
		public Quaternion rotation {
			get { return parentTr == null ? localRot : parentTr.rotation * localRot; }
			set { localRot = parentTr == null ? value : Quaternion.Inverse (parentTr.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler (value); } }
		public Vector3 lossyScale { get { return parentTr == null ? localScl : Vector3.Scale (parentTr.lossyScale, localScl); } }

		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation (value); } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } set { rotation = Quaternion.FromToRotation (Vector3.up, value); } }
		public Matrix4x4 localToWorldMatrix { get { return Matrix4x4.TRS (position, rotation, lossyScale); } }

		public Transform parent { get { return parentTr; } set { SetParent (value, true); } }
		public void SetParent (Transform p) { SetParent (p, true); }
		/// <summary>
		/// With worldPositionStays only position and rotation are restored; localScale is left as
		/// it was, whereas Unity also adjusts it to keep the world scale.
		/// </summary>
		public void SetParent (Transform p, bool worldPositionStays) {
			Vector3 pos = position;
			Quaternion rot = rotation;
			if (parentTr != null) parentTr.children.Remove (this);
			parentTr = p;
			if (p != null) p.children.Add (this);
			if (worldPositionStays) { position = pos; rotation = rot; }
		}
		public Transform root { get { return parentTr == null ? this : parentTr.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children [index]; }
		public IEnumerator GetEnumerator () { return children.ToArray ().GetEnumerator (); }

		// A child by name, or a path of names separated by '/'; inactive children count too.
		public Transform Find (string n) {
			Transform t = this;
			foreach (string part in n.Split ('/')) {
				t = t.children.Find (c => c.name == part && IsAlive (c));
				if (t == null) return null;
			}
			return t;
		}

		internal IEnumerable<GameObject> Descendants () {
			yield return gameObject;
			foreach (Transform c in children.ToArray ())
				foreach (GameObject g in c.Descendants ()) yield return g;
		}

		public Vector3 TransformPoint (Vector3 p) {
			Vector3 v = localPos + localRot * Vector3.Scale (localScl, p);
			return parentTr == null ? v : parentTr.TransformPoint (v);
		}
		public Vector3 InverseTransformPoint (Vector3 p) {
			Vector3 v = parentTr == null ? p : parentTr.InverseTransformPoint (p);
			v = Quaternion.Inverse (localRot) * (v - localPos);
			return new Vector3 (Div (v.x, localScl.x), Div (v.y, localScl.y), Div (v.z, localScl.z));
		}
		static float Div (float a, float b) { return b == 0f ? 0f : a / b; }
		public Vector3 TransformDirection (Vector3 d) { return rotation * d; }
		public Vector3 InverseTransformDirection (Vector3 d) { return Quaternion.Inverse (rotation) * d; }

		public void Rotate (Vector3 eulers) { Rotate (eulers, Space.Self); }
		public void Rotate (Vector3 eulers, Space relativeTo) {
			if (relativeTo == Space.Self) localRot = localRot * Quaternion.Euler (eulers);
			else rotation = Quaternion.Euler (eulers) * rotation;
		}
		public void Rotate (float x, float y, float z) { Rotate (new Vector3 (x, y, z), Space.Self); }
		public void Rotate (float x, float y, float z, Space relativeTo) { Rotate (new Vector3 (x, y, z), relativeTo); }
		public void Rotate (Vector3 axis, float angle) { rotation = rotation * Quaternion.AngleAxis (angle, axis); }

		public void LookAt (Transform target) { LookAt (target.position, Vector3.up); }
		public void LookAt (Vector3 worldPosition) { LookAt (worldPosition, Vector3.up); }
		public void LookAt (Vector3 worldPosition, Vector3 worldUp) {
			Vector3 dir = worldPosition - position;
			if (dir != Vector3.zero) rotation = Quaternion.LookRotation (dir, worldUp);
		}
	}
}
