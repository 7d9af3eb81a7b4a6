// Stand-in for the Unity engine: the object model (Object, GameObject, Component, Behaviour, MonoBehaviour), Instantiate and the attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		[NonSerialized] internal bool destroyed;
		[NonSerialized] string objName = "";
		static int nextId;
		[NonSerialized] int id = ++nextId;

		public string name {
			get { return this is Component c && c.go != null ? c.go.name : objName; }
			set { if (this is Component c && c.go != null) c.go.name = value; else objName = value ?? ""; }
		}
		public int GetInstanceID () { return id; }
		public override string ToString () { return name + " (" + GetType ().FullName + ")"; }
		public override int GetHashCode () { return id; }
		public override bool Equals (object other) { return ReferenceEquals (this, other); }

		internal static bool IsAlive (Object o) { return !ReferenceEquals (o, null) && !o.destroyed; }
		public static bool operator == (Object a, Object b) {
			bool an = !IsAlive (a), bn = !IsAlive (b);
			if (an || bn) return an && bn;
			return ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public static implicit operator bool (Object o) { return IsAlive (o); }

		public static void Destroy (Object obj) { Destroy (obj, 0f); }
		public static void Destroy (Object obj, float t) { if (IsAlive (obj)) EngineHost.QueueDestroy (obj, t); }
		public static void DestroyImmediate (Object obj) { if (IsAlive (obj)) EngineHost.DestroyNow (obj); }
		/// <summary>
		/// A child's root is kept here, whereas Unity keeps only root objects or components on them
		/// and warns for any other.
		/// </summary>
		public static void DontDestroyOnLoad (Object target) {
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keep = true;
		}

		public static T[] FindObjectsOfType<T> () where T : Object {
			return FindObjectsOfType (typeof (T)).Cast<T> ().ToArray ();
		}
		public static Object[] FindObjectsOfType (Type type) {
			var list = new List<Object> ();
			foreach (GameObject go in GameObject.allObjects.ToArray ()) {
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType (go)) list.Add (go);
				foreach (Component c in go.components) if (type.IsInstanceOfType (c)) list.Add (c);
			}
			return list.ToArray ();
		}
		public static T FindObjectOfType<T> () where T : Object { return FindObjectsOfType<T> ().FirstOrDefault (); }
		public static Object FindObjectOfType (Type type) { return FindObjectsOfType (type).FirstOrDefault (); }

		public static Object Instantiate (Object original) { return Clone (original, null, null, null); }
		public static Object Instantiate (Object original, Transform parent) { return Clone (original, parent, null, null); }
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) { return Clone (original, null, position, rotation); }
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation, Transform parent) { return Clone (original, parent, position, rotation); }
		public static T Instantiate<T> (T original) where T : Object { return (T)Clone (original, null, null, null); }
		public static T Instantiate<T> (T original, Transform parent) where T : Object { return (T)Clone (original, parent, null, null); }
		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Clone (original, null, position, rotation); }
		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Clone (original, parent, position, rotation); }

		static Object Clone (Object original, Transform parent, Vector3? position, Quaternion? rotation) {
			if (!IsAlive (original)) throw new ArgumentException ("The Object you want to instantiate is null.");
			GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
			if (srcGo == null) {
				Object copy = (Object)original.MemberwiseClone ();
				copy.id = ++nextId;
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<object, object> ();
			GameObject root = Cloner.CopyHierarchy (srcGo, map);
			root.name = srcGo.name + "(Clone)";
			Cloner.CopyFields (map);
			Transform rt = root.transform;
			if (parent != null) rt.SetParent (parent, position.HasValue);
			if (position.HasValue) { rt.position = position.Value; rt.rotation = rotation.Value; }
			EngineHost.Woken (root);
			return (Object)map [original];
		}
	}

	// Copies a hierarchy as Instantiate does: fields Unity serializes, with references into the copy pointing at the copies.
	static class Cloner {
		internal static GameObject CopyHierarchy (GameObject src, Dictionary<object, object> map) {
			Type tt = src.transform.GetType ();
			var go = tt == typeof (Transform) ? new GameObject (src.name) : new GameObject (src.name, tt);
			go.activeSelf = src.activeSelf;
			go.layer = src.layer;
			go.tag = src.tag;
			map [src] = go;
			map [src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components) {
				if (c is Transform) continue;
				Component nc = (Component)Activator.CreateInstance (c.GetType (), true);
				go.Attach (nc);
				map [c] = nc;
			}
			foreach (Transform child in src.transform.children) {
				GameObject ng = CopyHierarchy (child.gameObject, map);
				ng.transform.SetParent (go.transform, false);
			}
			return go;
		}

		internal static void CopyFields (Dictionary<object, object> map) {
			foreach (var pair in map.ToArray ()) {
				if (pair.Key is Transform || pair.Key is GameObject) {
					if (pair.Key is RectTransform) CopyObjectFields (pair.Key, pair.Value, map, typeof (Transform));
					continue;
				}
				CopyObjectFields (pair.Key, pair.Value, map, typeof (Component));
			}
		}

		static void CopyObjectFields (object src, object dst, Dictionary<object, object> map, Type stop) {
			for (Type t = src.GetType (); t != null && t != stop && t != typeof (object); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (!Serialized (f)) continue;
					f.SetValue (dst, CopyValue (f.GetValue (src), map));
				}
			}
		}

		static bool Serialized (FieldInfo f) {
			if (f.IsNotSerialized || f.IsInitOnly || typeof (Delegate).IsAssignableFrom (f.FieldType)) return false;
			if (f.DeclaringType.Assembly == typeof (Object).Assembly) return true;
			return f.IsPublic || f.IsDefined (typeof (SerializeField), false);
		}

		static object CopyValue (object v, Dictionary<object, object> map) {
			if (v == null) return null;
			object m;
			if (v is Object) return map.TryGetValue (v, out m) ? m : v;
			if (v is Delegate d) return d.Target != null && map.TryGetValue (d.Target, out m) ? Delegate.CreateDelegate (d.GetType (), m, d.Method) : v;
			Type t = v.GetType ();
			if (t.IsPrimitive || t.IsEnum || v is string) return v;
			if (v is Array) {
				var a = (Array)v;
				var na = Array.CreateInstance (t.GetElementType (), a.Length);
				for (int i = 0; i < a.Length; i++) na.SetValue (CopyValue (a.GetValue (i), map), i);
				return na;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition () == typeof (List<>)) {
				var nl = (IList)Activator.CreateInstance (t);
				foreach (object e in (IList)v) nl.Add (CopyValue (e, map));
				return nl;
			}
			if (t.IsValueType || t.IsSerializable || t.Assembly == typeof (Object).Assembly) {
				if (!t.IsValueType && t.GetConstructor (Type.EmptyTypes) == null) return v;
				object nv = t.IsValueType ? v : Activator.CreateInstance (t);
				CopyObjectFields (v, nv, map, typeof (object));
				return nv;
			}
			return v;
		}
	}

	public class Component : Object {
		[NonSerialized] internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public bool CompareTag (string tag) { return go.CompareTag (tag); }
		public Component GetComponent (Type type) { return go.GetComponent (type); }
		public T GetComponent<T> () { return go.GetComponent<T> (); }
		public T[] GetComponents<T> () { return go.GetComponents<T> (); }
		public T GetComponentInChildren<T> () { return go.GetComponentInChildren<T> (); }
		public T[] GetComponentsInChildren<T> () { return go.GetComponentsInChildren<T> (); }
		public T[] GetComponentsInChildren<T> (bool includeInactive) { return go.GetComponentsInChildren<T> (includeInactive); }
		public T GetComponentInParent<T> () { return go.GetComponentInParent<T> (); }
	}

	public class Behaviour : Component {
		bool isEnabled = true;
		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled == value) return;
				isEnabled = value;
				if (this is MonoBehaviour mb && go != null && go.activeInHierarchy && mb.awoken) EngineHost.Call (mb, value ? "OnEnable" : "OnDisable");
			}
		}
		public bool isActiveAndEnabled { get { return isEnabled && go != null && go.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour {
		[NonSerialized] internal bool awoken, started;

		public void Invoke (string methodName, float time) { EngineHost.AddInvoke (this, methodName, time, -1f); }
		public void InvokeRepeating (string methodName, float time, float repeatRate) { EngineHost.AddInvoke (this, methodName, time, repeatRate); }
		public void CancelInvoke () { EngineHost.CancelInvoke (this, null); }
		public void CancelInvoke (string methodName) { EngineHost.CancelInvoke (this, methodName); }
		public bool IsInvoking (string methodName) { return EngineHost.IsInvoking (this, methodName); }
		public Coroutine StartCoroutine (IEnumerator routine) { return EngineHost.StartCoroutine (this, routine); }
		public Coroutine StartCoroutine (string methodName) {
			return EngineHost.StartCoroutine (this, (IEnumerator)EngineHost.Call (this, methodName));
		}
		public void StopAllCoroutines () { EngineHost.StopCoroutines (this); }
		public static void print (object message) { Debug.Log (message); }
	}

	public class GameObject : Object {
		internal static List<GameObject> allObjects = new List<GameObject> ();
		[NonSerialized] internal List<Component> components = new List<Component> ();
		[NonSerialized] internal bool isTemplate, keep;
		Transform tr;
		public bool activeSelf { get; internal set; } = true;
		public int layer { get; set; }
		public string tag { get; set; } = "Untagged";

		public GameObject () : this ("New Game Object") { }
		public GameObject (string name) : this (name, new Type[0]) { }
		public GameObject (string name, params Type[] components) {
			this.name = name;
			Type tt = components.FirstOrDefault (t => typeof (Transform).IsAssignableFrom (t)) ?? typeof (Transform);
			tr = (Transform)Activator.CreateInstance (tt, true);
			Attach (tr);
			allObjects.Add (this);
			foreach (Type t in components) if (!typeof (Transform).IsAssignableFrom (t)) AddComponent (t);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return tr; } }
		public bool activeInHierarchy {
			get { return activeSelf && (tr.parent == null || tr.parent.gameObject.activeInHierarchy); }
		}

		internal void Attach (Component c) { c.go = this; components.Add (c); }

		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof (T)); }
		public Component AddComponent (Type type) {
			var c = (Component)Activator.CreateInstance (type, true);
			Attach (c);
			if (c is MonoBehaviour mb && !isTemplate && !EngineHost.Building && activeInHierarchy) EngineHost.Wake (mb);
			return c;
		}

		public void SetActive (bool value) {
			if (activeSelf == value) return;
			var before = tr.Descendants ().Where (g => g.activeInHierarchy).ToList ();
			activeSelf = value;
			if (isTemplate || EngineHost.Building) return;
			if (value) EngineHost.Woken (this);
			else foreach (GameObject g in before) g.Deactivated ();
		}

		internal void Deactivated () {
			foreach (Component c in components.ToArray ())
				if (c is MonoBehaviour mb) { EngineHost.StopCoroutines (mb); if (mb.awoken && mb.enabled) EngineHost.Call (mb, "OnDisable"); }
		}

		public bool CompareTag (string tag) { return this.tag == tag; }

		public Component GetComponent (Type type) { return components.FirstOrDefault (c => type.IsInstanceOfType (c) && IsAlive (c)); }
		public T GetComponent<T> () { return (T)(object)GetComponent (typeof (T)); }
		public T[] GetComponents<T> () { return components.Where (c => c is T && IsAlive (c)).Cast<T> ().ToArray (); }
		public T GetComponentInChildren<T> () { return GetComponentsInChildren<T> ().FirstOrDefault (); }
		public T[] GetComponentsInChildren<T> () { return GetComponentsInChildren<T> (false); }
		public T[] GetComponentsInChildren<T> (bool includeInactive) {
			return tr.Descendants ().Where (g => includeInactive || g.activeInHierarchy).SelectMany (g => g.GetComponents<T> ()).ToArray ();
		}
		/// <summary>
		/// Components on inactive objects are returned here too, whereas Unity's
		/// GetComponentInParent skips inactive GameObjects unless told to include them.
		/// </summary>
		public T GetComponentInParent<T> () {
			for (Transform t = tr; t != null; t = t.parent) {
				T c = t.gameObject.GetComponent<T> ();
				if (c != null) return c;
			}
			return default (T);
		}

		/// <summary>
		/// A name containing '/' is compared whole here, while Unity's GameObject.Find reads it as
		/// a path through the hierarchy.
		/// </summary>
		public static GameObject Find (string name) {
			foreach (GameObject go in allObjects.ToArray ()) {
				if (!go.activeInHierarchy || go.destroyed) continue;
				if (go.name == name) return go;
			}
			return null;
		}
		public static GameObject FindWithTag (string tag) { return FindGameObjectsWithTag (tag).FirstOrDefault (); }
		public static GameObject FindGameObjectWithTag (string tag) { return FindWithTag (tag); }
		/// <summary>
		/// A tag that was never defined gives an empty array here (and null from FindWithTag),
		/// while Unity throws a UnityException for a tag missing from its tag list.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return allObjects.Where (g => g.activeInHierarchy && !g.destroyed && g.tag == tag).ToArray ();
		}

		// Calls a message by name on every MonoBehaviour of this object, as Unity's physics and events do.
		internal void SendMessageAll (string method, object arg) {
			foreach (Component c in components.ToArray ())
				if (c is MonoBehaviour mb && IsAlive (mb)) EngineHost.Call (mb, method, arg);
		}
	}

	[AttributeUsage (AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage (AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute (string header) { } }
	[AttributeUsage (AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute (float min, float max) { } }
	/// <summary>
	/// The listed types are ignored: AddComponent and the GameObject constructor add no required
	/// components here, whereas Unity adds them along with the component.
	/// </summary>
	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		public RequireComponent (Type type) { }
		public RequireComponent (Type type, Type type2) { }
		public RequireComponent (Type type, Type type2, Type type3) { }
	}
	[AttributeUsage (AttributeTargets.Class)] public class AddComponentMenu : Attribute { public AddComponentMenu (string menuName) { } }

	public class UnityException : Exception {
		public UnityException () { }
		public UnityException (string message) : base (message) { }
	}
}
