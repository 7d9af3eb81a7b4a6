using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Text;
using UnityEngine;

namespace Host {
	// Does the engine's part: registers the scenes and resources, runs the frames and turns typed commands into input.
	public static class Game {
		static readonly Dictionary<int, Touch> touches = new Dictionary<int, Touch> ();
		static int logShown;
		static int deviceFps;

		// A fresh start: no objects, fresh static game state, then the scene.
		public static string Boot (string scene) {
			EngineHost.Reset ();
			ResetStatics ();
			touches.Clear ();
			logShown = 0;
			deviceFps = 0;
			EngineHost.SetScreen (1280, 720, 160f);
			Scenes.Register ();
			EngineHost.LoadScene (scene);
			Frames (0f);
			return Screen ();
		}

		// The game's static fields start again as at the first start of a process.
		static void ResetStatics () {
			foreach (Type t in typeof (Config).Assembly.GetTypes ()) {
				if (t.ContainsGenericParameters) continue;
				foreach (FieldInfo f in t.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if (!f.IsLiteral && !f.IsInitOnly) f.SetValue (null, null);
				if (t.TypeInitializer == null) continue;
				// The runtime runs a type initializer once; a method that calls it runs it again.
				var again = new DynamicMethod ("cctor", null, Type.EmptyTypes, t.Module, true);
				ILGenerator il = again.GetILGenerator ();
				il.Emit (OpCodes.Call, t.TypeInitializer);
				il.Emit (OpCodes.Ret);
				again.Invoke (null, null);
			}
		}

		// Frames at the rate set by `fps` (what a slow device reaches), else at the game's target rate.
		static void Frames (float seconds) {
			int rate = deviceFps > 0 ? deviceFps : UnityEngine.Application.targetFrameRate;
			if (rate > 0) EngineHost.FrameTime = 1f / rate;
			EngineHost.Run (seconds);
		}

		static float F (string s) { return float.Parse (s, CultureInfo.InvariantCulture); }

		// Runs one command and returns the screen after it.
		public static string Execute (string line) {
			string[] a = line.Trim ().Split ((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (a.Length == 0) return "";
			string arg = string.Join (" ", a.Skip (1));
			int loads = EngineHost.SceneLoads;
			switch (a [0]) {
			case "wait": Frames (F (a [1])); break;
			case "click": if (!EngineHost.Click (arg)) return "no button or toggle named " + arg + "\n"; Frames (0f); break;
			case "slider": if (!EngineHost.SetSlider (string.Join (" ", a.Skip (1).Take (a.Length - 2)), F (a [a.Length - 1]))) return "no slider named " + a [1] + "\n"; Frames (0f); break;
			case "gui": if (!EngineHost.PressGui (arg)) return "no IMGUI button " + arg + "\n"; Frames (0f); break;
			case "button": EngineHost.PressButton (arg); Frames (0f); break;
			case "key":
				KeyCode k = Key (a [1]);
				EngineHost.SetKey (k, true);
				Frames (a.Length > 2 ? F (a [2]) : 0f);
				EngineHost.SetKey (k, false);
				Frames (0f);
				break;
			case "mouse":
				var p = new Vector2 (F (a [1]), F (a [2]));
				bool down = a.Length < 4 || a [3] != "up";
				if (a.Length > 3 && a [3] == "move") EngineHost.SetMousePosition (p);
				else EngineHost.SetMouse (0, down, p);
				if (down && a.Length > 3 && a [3] == "down") EngineHost.TapGui (new Vector2 (p.x, UnityEngine.Screen.height - p.y));
				Frames (0f);
				break;
			case "touch":
				int id = int.Parse (a [1]);
				var phase = (TouchPhase)Enum.Parse (typeof (TouchPhase), a [4], true);
				touches [id] = new Touch { fingerId = id, position = new Vector2 (F (a [2]), F (a [3])), phase = phase };
				EngineHost.SetTouches (touches.Values.ToArray ());
				if (phase == TouchPhase.Began) EngineHost.TapGui (new Vector2 (F (a [2]), UnityEngine.Screen.height - F (a [3])));
				if (phase == TouchPhase.Ended || phase == TouchPhase.Canceled) touches.Remove (id);
				else touches [id] = new Touch { fingerId = id, position = touches [id].position, phase = TouchPhase.Stationary };
				Frames (0f);
				break;
			case "tilt": EngineHost.SetAcceleration (new Vector3 (F (a [1]), F (a [2]), F (a [3]))); Frames (0f); break;
			case "fps": deviceFps = int.Parse (a [1]); break;
			case "screen": break;
			case "prefs": return string.Join ("", EngineHost.Prefs ().Select (p => p.Key + " = " + Convert.ToString (p.Value, CultureInfo.InvariantCulture) + "\n"));
			default: return "commands: wait S | click NAME | slider NAME V | gui TEXT-OR-STYLE | button NAME | key K [S] | mouse X Y down|up|move | touch ID X Y began|moved|stationary|ended | tilt X Y Z | fps N | screen | prefs | quit\n";
			}
			// A scene is first drawn after its first frame (which may itself load the next scene).
			while (EngineHost.SceneLoads != loads) { loads = EngineHost.SceneLoads; Frames (0f); }
			return Screen ();
		}

		static KeyCode Key (string name) {
			switch (name.ToLowerInvariant ()) {
			case "up": return KeyCode.UpArrow;
			case "down": return KeyCode.DownArrow;
			case "left": return KeyCode.LeftArrow;
			case "right": return KeyCode.RightArrow;
			default: return (KeyCode)Enum.Parse (typeof (KeyCode), name, true);
			}
		}

		// What the screen shows: the scene, the player's car, uGUI texts, IMGUI labels and buttons, what can be pressed, and the log since the last command.
		public static string Screen () {
			var sb = new StringBuilder ();
			sb.AppendLine ("== " + EngineHost.ActiveScene + "  t=" + Time.time.ToString ("0.0", CultureInfo.InvariantCulture) + "s");
			GameObject player = GameObject.Find ("Player");
			CarPhysics car = player != null ? player.GetComponent<CarPhysics> () : null;
			if (car != null) {
				GyroManage gyro = player.GetComponent<GyroManage> ();
				sb.AppendLine (string.Format (CultureInfo.InvariantCulture, "player: x={0:0.0} z={1:0.0} heading={2:0}° speed={3:0} km/h siren={4}", player.transform.position.x, player.transform.position.z,
					player.transform.eulerAngles.y, car.Speed * Config.SpeedAdjust, gyro != null && gyro.Gyrophare.activeSelf ? "on" : "off"));
			}
			foreach (string t in EngineHost.UiTexts ()) sb.AppendLine ("text: " + t.Replace ("\n", " / "));
			foreach (GuiItem g in EngineHost.GuiDrawn) if (g.kind != "Texture" && (g.kind == "Button" || !string.IsNullOrEmpty (g.text))) sb.AppendLine ("gui: " + g);
			foreach (string c in EngineHost.UiControls ()) sb.AppendLine (c);
			for (; logShown < EngineHost.Log.Count; logShown++) sb.AppendLine ("log: " + EngineHost.Log [logShown]);
			return sb.ToString ();
		}

		public static void Quit () { PlayerPrefs.Save (); }
	}
}
