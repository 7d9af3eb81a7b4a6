using System;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

namespace Game.Tests {
	// Drives the host as a player would: a fresh game state and data folder, a scene, then typed commands.
	public static class Play {
		// Starts a scene from fresh state; `saved` lines ("key=int", "key=1.5f" or "key=\"text\"") make a PlayerPrefs file beforehand.
		public static string Start (string scene, params string[] saved) {
			string dir = Path.Combine (Path.GetTempPath (), "game-tests", Guid.NewGuid ().ToString ("N"));
			Directory.CreateDirectory (dir);
			Environment.SetEnvironmentVariable ("GAME_DATA_PATH", dir);
			if (saved.Length > 0)
				File.WriteAllLines (Path.Combine (dir, "PlayerPrefs.txt"), saved.Select (Pref));
			return Host.Game.Boot (scene);
		}

		static string Pref (string line) {
			string k = line.Substring (0, line.IndexOf ('=')), v = line.Substring (k.Length + 1);
			if (v.StartsWith ("\"")) return k + "\tstring\t" + v.Trim ('"');
			if (v.EndsWith ("f")) return k + "\tfloat\t" + v.TrimEnd ('f');
			return k + "\tint\t" + v;
		}

		public static string Do (params string[] commands) {
			string screen = "";
			foreach (string c in commands) screen = Host.Game.Execute (c);
			return screen;
		}

		public static int Int (string key) { return PlayerPrefs.GetInt (key); }
		public static string DataPath { get { return Application.persistentDataPath; } }
	}
}
