// Stand-in for the Unity engine: Input, Screen, Application and PlayerPrefs, set or read by the host.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public enum KeyCode { None, Escape, Space, Return, UpArrow, DownArrow, LeftArrow, RightArrow, W, A, S, D }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum RuntimePlatform { WindowsEditor, WindowsPlayer, LinuxPlayer, Android, IPhonePlayer }

	public struct Touch {
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input {
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode> (), down = new HashSet<KeyCode> (), up = new HashSet<KeyCode> ();
		static readonly HashSet<KeyCode> pendingDown = new HashSet<KeyCode> (), pendingUp = new HashSet<KeyCode> ();
		static readonly HashSet<string> buttons = new HashSet<string> (), pendingButtons = new HashSet<string> ();
		static readonly bool[] mouseHeld = new bool [3], mouseDown = new bool [3], mouseUp = new bool [3], pendingMouseDown = new bool [3], pendingMouseUp = new bool [3];
		static readonly List<Touch> touches = new List<Touch> ();

		public static Vector3 mousePosition { get; internal set; }
		public static Vector3 acceleration { get; internal set; } = new Vector3 (0f, 0f, -1f);
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch (int index) { return touches [index]; }

		public static bool GetKey (KeyCode key) { return held.Contains (key); }
		public static bool GetKeyDown (KeyCode key) { return down.Contains (key); }
		public static bool GetKeyUp (KeyCode key) { return up.Contains (key); }
		public static bool GetButtonDown (string buttonName) { return buttons.Contains (buttonName); }
		public static bool GetMouseButton (int button) { return mouseHeld [button]; }
		public static bool GetMouseButtonDown (int button) { return mouseDown [button]; }
		public static bool GetMouseButtonUp (int button) { return mouseUp [button]; }

		// The arrows and WASD, as Unity's default axes (without their smoothing).
		public static float GetAxis (string axisName) {
			if (axisName == "Horizontal") return Axis (KeyCode.RightArrow, KeyCode.D) - Axis (KeyCode.LeftArrow, KeyCode.A);
			if (axisName == "Vertical") return Axis (KeyCode.UpArrow, KeyCode.W) - Axis (KeyCode.DownArrow, KeyCode.S);
			throw new ArgumentException ("Input Axis " + axisName + " is not setup.");
		}
		static float Axis (KeyCode a, KeyCode b) { return held.Contains (a) || held.Contains (b) ? 1f : 0f; }

		internal static void SetKey (KeyCode key, bool pressed) {
			if (pressed && held.Add (key)) pendingDown.Add (key);
			if (!pressed && held.Remove (key)) pendingUp.Add (key);
		}
		internal static void PressButton (string name) { pendingButtons.Add (name); }
		internal static void SetMouse (int button, bool pressed) {
			if (pressed && !mouseHeld [button]) pendingMouseDown [button] = true;
			if (!pressed && mouseHeld [button]) pendingMouseUp [button] = true;
			mouseHeld [button] = pressed;
		}
		internal static void SetTouches (IEnumerable<Touch> t) { touches.Clear (); touches.AddRange (t); }

		internal static void BeginFrame () {
			down.UnionWith (pendingDown); up.UnionWith (pendingUp); buttons.UnionWith (pendingButtons);
			pendingDown.Clear (); pendingUp.Clear (); pendingButtons.Clear ();
			for (int i = 0; i < 3; i++) {
				mouseDown [i] = pendingMouseDown [i]; mouseUp [i] = pendingMouseUp [i];
				pendingMouseDown [i] = pendingMouseUp [i] = false;
			}
		}
		internal static void EndFrame () {
			down.Clear (); up.Clear (); buttons.Clear ();
			Array.Clear (mouseDown, 0, 3); Array.Clear (mouseUp, 0, 3);
			for (int i = 0; i < touches.Count; i++) {
				Touch t = touches [i];
				if (t.phase == TouchPhase.Began || t.phase == TouchPhase.Moved) { t.phase = TouchPhase.Stationary; touches [i] = t; }
			}
			touches.RemoveAll (t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
		}
		internal static void Reset () {
			held.Clear (); pendingDown.Clear (); pendingUp.Clear (); pendingButtons.Clear (); touches.Clear ();
			Array.Clear (mouseHeld, 0, 3); Array.Clear (pendingMouseDown, 0, 3); Array.Clear (pendingMouseUp, 0, 3);
			EndFrame ();
			mousePosition = Vector3.zero;
			acceleration = new Vector3 (0f, 0f, -1f);
		}
	}

	public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

	public static class Screen {
		public static int width { get; internal set; } = 1280;
		public static int height { get; internal set; } = 720;
		public static float dpi { get; internal set; } = 160f;
		public static int sleepTimeout { get; set; }
	}

	public static class Application {
		/// <summary>
		/// This stub only stores the value and caps no frame rate, unlike Unity, where it sets the
		/// frame rate the game aims for.
		/// </summary>
		public static int targetFrameRate { get; set; } = -1;
		/// <summary>
		/// Always LinuxPlayer in this stub, whatever the host runs on, unlike Unity, which reports
		/// the platform actually running.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		/// <summary>
		/// The running assembly's folder here; in Unity this is the game's data folder.
		/// </summary>
		public static string dataPath { get { return AppContext.BaseDirectory; } }
		// Set by the environment variable GAME_DATA_PATH; else a folder under the user's home.
		public static string persistentDataPath {
			get {
				string p = Environment.GetEnvironmentVariable ("GAME_DATA_PATH");
				if (string.IsNullOrEmpty (p)) p = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.UserProfile), ".police-city");
				Directory.CreateDirectory (p);
				return p;
			}
		}
		// Nothing is fetched here: the address is only printed.
		public static void OpenURL (string url) { Debug.Log ("OpenURL: " + url); }
	}

	public static class PlayerPrefs {
		static Dictionary<string, object> prefs;
		static string file;

		static Dictionary<string, object> Prefs {
			get {
				string f = Path.Combine (Application.persistentDataPath, "PlayerPrefs.txt");
				if (prefs != null && f == file) return prefs;
				file = f;
				prefs = new Dictionary<string, object> ();
				if (File.Exists (f))
					foreach (string line in File.ReadAllLines (f)) {
						string[] p = line.Split ('\t');
						if (p.Length < 3) continue;
						string v = string.Join ("\t", p.Skip (2));
						prefs [p [0]] = p [1] == "int" ? int.Parse (v, CultureInfo.InvariantCulture)
							: p [1] == "float" ? (object)float.Parse (v, CultureInfo.InvariantCulture) : v;
					}
				return prefs;
			}
		}

		public static int GetInt (string key) { return GetInt (key, 0); }
		public static int GetInt (string key, int defaultValue) { object v; return Prefs.TryGetValue (key, out v) && v is int i ? i : defaultValue; }
		public static float GetFloat (string key) { return GetFloat (key, 0f); }
		public static float GetFloat (string key, float defaultValue) { object v; return Prefs.TryGetValue (key, out v) && v is float f ? f : defaultValue; }
		public static string GetString (string key) { return GetString (key, ""); }
		public static string GetString (string key, string defaultValue) { object v; return Prefs.TryGetValue (key, out v) && v is string s ? s : defaultValue; }
		public static bool HasKey (string key) { return Prefs.ContainsKey (key); }
		public static void SetInt (string key, int value) { Prefs [key] = value; }
		public static void SetFloat (string key, float value) { Prefs [key] = value; }
		public static void SetString (string key, string value) { Prefs [key] = value; }
		public static void DeleteKey (string key) { Prefs.Remove (key); }
		public static void DeleteAll () { Prefs.Clear (); }

		/// <summary>
		/// In this stub, changes reach the file only through this call, whereas Unity also writes
		/// PlayerPrefs when the application quits.
		/// </summary>
		public static void Save () {
			File.WriteAllLines (Path.Combine (Application.persistentDataPath, "PlayerPrefs.txt"), Prefs.Select (p => p.Key + "\t"
				+ (p.Value is int ? "int" : p.Value is float ? "float" : "string") + "\t" + Convert.ToString (p.Value, CultureInfo.InvariantCulture)));
		}
		internal static void Reset () { prefs = null; }
		internal static IEnumerable<KeyValuePair<string, object>> All () { return Prefs.OrderBy (p => p.Key); }
	}

	// The host's side of input and screen.
	public static partial class EngineHost {
		public static void SetKey (KeyCode key, bool pressed) { Input.SetKey (key, pressed); }
		public static void PressButton (string name) { Input.PressButton (name); }
		public static void SetMouse (int button, bool pressed, Vector2 position) { Input.mousePosition = position; Input.SetMouse (button, pressed); }
		public static void SetMousePosition (Vector2 position) { Input.mousePosition = position; }
		public static void SetTouches (params Touch[] touches) { Input.SetTouches (touches); }
		public static void SetAcceleration (Vector3 a) { Input.acceleration = a; }
		public static void SetScreen (int width, int height, float dpi) { Screen.width = width; Screen.height = height; Screen.dpi = dpi; }
		public static IEnumerable<KeyValuePair<string, object>> Prefs () { return PlayerPrefs.All (); }
	}
}
