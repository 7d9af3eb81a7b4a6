// Stand-in for the Unity engine: the frame loop, messages, Invoke and coroutines, Time, Resources, scenes and Debug, with the host's handle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	// The host's handle: it registers scene builders and resources, steps frames, and reads what was logged.
	public static partial class EngineHost {
		class Invocation { public MonoBehaviour target; public string method; public float due, repeat; }
		class Routine { public MonoBehaviour owner; public Stack<IEnumerator> stack = new Stack<IEnumerator> (); public object wait; public int frame; public Coroutine handle; }

		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action> (StringComparer.OrdinalIgnoreCase);
		static readonly List<string> sceneOrder = new List<string> ();
		static readonly Dictionary<string, Func<Object>> resourceMakers = new Dictionary<string, Func<Object>> ();
		static readonly Dictionary<string, Object> resources = new Dictionary<string, Object> ();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();
		static List<Invocation> invokes = new List<Invocation> ();
		static List<Routine> routines = new List<Routine> ();
		static List<(Object obj, float due)> destroys = new List<(Object, float)> ();
		static string pendingScene;
		static float fixedAccumulator;

		public static readonly List<string> Log = new List<string> ();
		public static float FrameTime = 1f / 45f;
		public static bool Building { get; private set; }
		public static string ActiveScene { get; private set; } = "";
		public static int SceneLoads { get; private set; }
		public static int ActiveSceneIndex { get { return sceneOrder.IndexOf (ActiveScene); } }

		public static void RegisterScene (string name, Action builder) { scenes [name] = builder; if (!sceneOrder.Contains (name)) sceneOrder.Add (name); }
		public static void RegisterResource (string path, Func<Object> make) { resourceMakers [path] = make; resources.Remove (path); }

		// A resource is made on first load. A GameObject made so is a prefab template: it never runs and is never found.
		internal static Object LoadResource (string path) {
			Object o;
			if (resources.TryGetValue (path, out o)) return o;
			Func<Object> make;
			if (!resourceMakers.TryGetValue (path, out make)) return null;
			bool was = Building;
			Building = true;
			try { o = make (); }
			finally { Building = was; }
			if (o is GameObject go) MakeTemplate (go);
			resources [path] = o;
			return o;
		}

		static void MakeTemplate (GameObject go) {
			foreach (GameObject g in go.transform.Descendants ()) { g.isTemplate = true; GameObject.allObjects.Remove (g); }
		}

		// Loads a scene now: everything not kept is destroyed, then the scene's builder runs and its objects wake.
		public static void LoadScene (string name) {
			if (!scenes.ContainsKey (name)) throw new ArgumentException ("Scene '" + name + "' is not registered");
			foreach (GameObject go in GameObject.allObjects.ToArray ())
				if (go.transform.parent == null && !go.keep) DestroyNow (go);
			ActiveScene = sceneOrder.First (s => string.Equals (s, name, StringComparison.OrdinalIgnoreCase));
			SceneLoads++;
			Building = true;
			try { scenes [name] (); }
			finally { Building = false; }
			foreach (GameObject go in GameObject.allObjects.ToArray ()) if (go.transform.parent == null) Woken (go);
		}
		internal static void RequestScene (string name) {
			if (!scenes.ContainsKey (name)) throw new ArgumentException ("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
			pendingScene = name;
		}
		internal static string SceneName (int index) { return sceneOrder [index]; }

		// Clears every object, pending call and setting a run leaves behind, for a fresh start.
		public static void Reset () {
			foreach (GameObject go in GameObject.allObjects.ToArray ()) if (go.transform.parent == null) DestroyNow (go);
			GameObject.allObjects.Clear ();
			invokes.Clear (); routines.Clear (); destroys.Clear (); resources.Clear ();
			pendingScene = null; fixedAccumulator = 0f; ActiveScene = "";
			Time.Reset ();
			Input.Reset ();
			PlayerPrefs.Reset ();
			Log.Clear ();
		}

		// Runs frames for the given seconds of real time.
		public static void Run (float seconds) {
			int frames = Mathf.Max (1, Mathf.RoundToInt (seconds / FrameTime));
			for (int i = 0; i < frames; i++) Step ();
		}

		// One frame, in Unity's order.
		public static void Step () {
			Input.BeginFrame ();
			Time.unscaledDeltaTime = FrameTime;
			// Grows by FrameTime on each step, so it follows simulated frames, whereas Unity reads
			// a real clock.
			Time.realtimeSinceStartup += FrameTime;
			float dt = FrameTime * Time.timeScale;
			Time.time += dt;
			Time.frameCount++;
			Time.deltaTime = Time.fixedDeltaTime;
			foreach (MonoBehaviour mb in Live ()) if (!mb.started) { mb.started = true; Call (mb, "Start"); }
			fixedAccumulator += dt;
			while (fixedAccumulator >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f) {
				fixedAccumulator -= Time.fixedDeltaTime;
				Broadcast ("FixedUpdate");
				Physics.Simulate (Time.fixedDeltaTime);
			}
			Time.deltaTime = dt;
			Broadcast ("Update");
			RunInvokes ();
			RunRoutines (false);
			Broadcast ("LateUpdate");
			GUI.BeginFrame ();
			// OnGUI gets one call per frame here; Unity calls it several times per frame, for
			// layout, repaint and each input event.
			Broadcast ("OnGUI");
			GUI.EndFrame ();
			RunRoutines (true);
			foreach (var d in destroys.ToArray ())
				if (d.due <= Time.time) { destroys.Remove (d); DestroyNow (d.obj); }
			Input.EndFrame ();
			if (pendingScene != null) {
				string s = pendingScene;
				pendingScene = null;
				LoadScene (s);
			}
		}

		static IEnumerable<MonoBehaviour> Live () {
			foreach (GameObject go in GameObject.allObjects.ToArray ()) {
				if (go.destroyed || !go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray ())
					if (c is MonoBehaviour mb && !mb.destroyed && mb.enabled && mb.awoken) yield return mb;
			}
		}

		static void Broadcast (string message) {
			foreach (MonoBehaviour mb in Live ()) {
				if (!mb.started) continue;
				if (!mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy) Call (mb, message);
			}
		}

		static MethodInfo Method (Type type, string name) {
			MethodInfo m;
			if (methods.TryGetValue ((type, name), out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where (x => x.Name == name && x.GetParameters ().Length <= 1).OrderBy (x => x.GetParameters ().Length).FirstOrDefault ();
			methods [(type, name)] = m;
			return m;
		}

		// Calls a message by name, public or not; an exception is logged, as Unity does, and the frame goes on.
		internal static object Call (MonoBehaviour mb, string name, object arg = null) {
			MethodInfo m = Method (mb.GetType (), name);
			if (m == null) return null;
			try {
				object r = m.Invoke (mb, m.GetParameters ().Length == 0 ? null : new [] { arg });
				if (r is IEnumerator e && (name == "Start" || name.StartsWith ("On"))) { StartCoroutine (mb, e); return null; }
				return r;
			}
			catch (TargetInvocationException ex) {
				LogException (ex.InnerException, mb.GetType ().Name + "." + name);
				return null;
			}
		}

		// Runs a handler for the host's input (a button, toggle or slider); an exception is logged as Call logs it.
		internal static void Handle (Action handler, string where) {
			try { handler (); }
			catch (Exception ex) { LogException (ex, where); }
		}

		static void LogException (Exception ex, string where) {
			Debug.LogError (ex.GetType ().Name + ": " + ex.Message + " (" + where + ")\n" + ex.StackTrace);
		}

		internal static void Wake (MonoBehaviour mb) {
			if (mb.awoken || mb.destroyed) return;
			mb.awoken = true;
			Call (mb, "Awake");
			if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call (mb, "OnEnable");
		}

		// A hierarchy that has become active: Awake on first activation, then OnEnable.
		internal static void Woken (GameObject root) {
			if (Building || root.isTemplate) return;
			foreach (GameObject g in root.transform.Descendants ().ToArray ()) {
				if (!g.activeInHierarchy) continue;
				foreach (Component c in g.components.ToArray ()) {
					if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
					if (!mb.awoken) Wake (mb);
					else if (mb.enabled) Call (mb, "OnEnable");
				}
			}
		}

		internal static void QueueDestroy (Object obj, float t) { destroys.Add ((obj, Time.time + t)); }

		internal static void DestroyNow (Object obj) {
			if (!Object.IsAlive (obj)) return;
			if (obj is GameObject go) {
				bool active = go.activeInHierarchy;
				if (go.transform.parent != null) go.transform.parent.children.Remove (go.transform);
				GameObject[] all = go.transform.Descendants ().ToArray ();
				// OnDisable and OnDestroy reach every script before any part is gone, as in Unity.
				foreach (GameObject g in all)
					foreach (Component c in g.components.ToArray ())
						if (c is MonoBehaviour mb && mb.awoken && mb.enabled && active && g.activeInHierarchy && !g.isTemplate) Call (mb, "OnDisable");
				foreach (GameObject g in all)
					foreach (Component c in g.components.ToArray ())
						if (c is MonoBehaviour mb && mb.awoken) Call (mb, "OnDestroy");
				foreach (GameObject g in all) {
					foreach (Component c in g.components) c.destroyed = true;
					g.destroyed = true;
					GameObject.allObjects.Remove (g);
				}
				Forget (null);
			}
			else if (obj is Component c) {
				// Destroying a Transform is silently ignored here; Unity refuses it and logs an
				// error.
				if (c is Transform) return;
				if (c is MonoBehaviour mb && mb.awoken) {
					if (mb.enabled && mb.gameObject.activeInHierarchy) Call (mb, "OnDisable");
					Call (mb, "OnDestroy");
				}
				c.destroyed = true;
				c.gameObject.components.Remove (c);
				Forget (c);
			}
			else obj.destroyed = true;
		}

		static void Forget (Component c) {
			invokes.RemoveAll (i => i.target == c || i.target.destroyed);
			routines.RemoveAll (r => r.owner == c || r.owner.destroyed);
		}

		internal static void AddInvoke (MonoBehaviour mb, string method, float time, float repeat) {
			invokes.Add (new Invocation { target = mb, method = method, due = Time.time + time, repeat = repeat });
		}
		internal static void CancelInvoke (MonoBehaviour mb, string method) {
			invokes.RemoveAll (i => i.target == mb && (method == null || i.method == method));
		}
		internal static bool IsInvoking (MonoBehaviour mb, string method) {
			return invokes.Any (i => i.target == mb && i.method == method);
		}

		static void RunInvokes () {
			foreach (Invocation i in invokes.OrderBy (x => x.due).ToArray ()) {
				if (i.due > Time.time || !invokes.Contains (i) || !i.target.gameObject.activeInHierarchy) continue;
				if (i.repeat > 0f) i.due += i.repeat;
				else invokes.Remove (i);
				Call (i.target, i.method);
			}
		}

		internal static Coroutine StartCoroutine (MonoBehaviour mb, IEnumerator e) {
			var r = new Routine { owner = mb, handle = new Coroutine () };
			if (e == null) { r.handle.done = true; return r.handle; }
			r.stack.Push (e);
			routines.Add (r);
			Advance (r);
			return r.handle;
		}
		internal static void StopCoroutines (MonoBehaviour mb) {
			foreach (Routine r in routines.Where (x => x.owner == mb)) r.handle.done = true;
			routines.RemoveAll (x => x.owner == mb);
		}

		static void RunRoutines (bool endOfFrame) {
			foreach (Routine r in routines.ToArray ()) {
				if (!routines.Contains (r)) continue;
				bool ready;
				if (r.frame == Time.frameCount && !(r.wait is WaitForEndOfFrame)) ready = false;
				else if (r.wait is WaitForEndOfFrame) ready = endOfFrame;
				else if (endOfFrame) ready = false;
				else if (r.wait is WaitForSeconds w) ready = Time.time >= w.until;
				else if (r.wait is Coroutine c) ready = c.done;
				else if (r.wait is AsyncOperation) ready = true;
				else ready = true;
				if (ready) Advance (r);
			}
		}

		static void Advance (Routine r) {
			while (r.stack.Count > 0) {
				IEnumerator e = r.stack.Peek ();
				bool more;
				try { more = e.MoveNext (); }
				catch (Exception ex) { Debug.LogError (ex.GetType ().Name + ": " + ex.Message + "\n" + ex.StackTrace); more = false; r.stack.Clear (); }
				if (!more) { r.stack.Pop (); continue; }
				object y = e.Current;
				if (y is IEnumerator inner) { r.stack.Push (inner); continue; }
				if (y is WaitForSeconds w) w.until = Time.time + w.seconds;
				r.wait = y;
				r.frame = Time.frameCount;
				return;
			}
			r.handle.done = true;
			routines.Remove (r);
		}
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float timeScale { get; set; } = 1f;
		internal static void Reset () { deltaTime = unscaledDeltaTime = time = realtimeSinceStartup = 0f; frameCount = 0; timeScale = 1f; fixedDeltaTime = 0.02f; }
	}

	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction { internal bool done; }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds, until;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}
	public class AsyncOperation : YieldInstruction {
		/// <summary>
		/// Done and at full progress as soon as made; in Unity these stay false and below 1 while
		/// the load runs, while here the scene changes only when the current Step ends.
		/// </summary>
		public bool isDone { get { return true; } }
		public float progress { get { return 1f; } }
	}

	public static class Resources {
		public static Object Load (string path) { return EngineHost.LoadResource (path); }
		public static T Load<T> (string path) where T : Object { return Load (path) as T; }
	}

	public static class Debug {
		public static void Log (object message) { EngineHost.Log.Add (message == null ? "Null" : message.ToString ()); }
		public static void LogWarning (object message) { EngineHost.Log.Add ("Warning: " + message); }
		public static void LogError (object message) { EngineHost.Log.Add ("Error: " + message); }
		public static void DrawLine (Vector3 start, Vector3 end) { }
		public static void DrawLine (Vector3 start, Vector3 end, Color color) { }
		public static void DrawRay (Vector3 start, Vector3 dir) { }
		public static void DrawRay (Vector3 start, Vector3 dir, Color color) { }
	}
}

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public string name { get; internal set; }
		public int buildIndex { get; internal set; }
	}

	public static class SceneManager {
		public static void LoadScene (string sceneName) { EngineHost.RequestScene (sceneName); }
		public static void LoadScene (int sceneBuildIndex) { EngineHost.RequestScene (EngineHost.SceneName (sceneBuildIndex)); }
		public static AsyncOperation LoadSceneAsync (string sceneName) { LoadScene (sceneName); return new AsyncOperation (); }
		public static AsyncOperation LoadSceneAsync (int sceneBuildIndex) { LoadScene (sceneBuildIndex); return new AsyncOperation (); }
		public static Scene GetActiveScene () { return new Scene { name = EngineHost.ActiveScene, buildIndex = EngineHost.ActiveSceneIndex }; }
	}
}
