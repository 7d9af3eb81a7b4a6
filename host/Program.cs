using System;

namespace Host {
	// The start: loads a scene ("Menu" by default, as on a device), then reads commands, one a line, and prints the screen after each.
	public static class Program {
		public static int Main (string[] args) {
			Console.Write (Game.Boot (args.Length > 0 ? args [0] : "Menu"));
			string line;
			while ((line = Console.ReadLine ()) != null) {
				if (line.Trim () == "quit") break;
				Console.Write (Game.Execute (line));
			}
			Game.Quit ();
			return 0;
		}
	}
}
