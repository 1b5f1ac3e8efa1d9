// The start: it does the engine's part on this machine. It registers the scenes, reads the saved values
// from the file that the first argument names, loads the menu and then reads one command a line from
// standard input, running a frame after each, until the input ends or the game quits. Results go to
// standard output, the engine's log to standard error.
using System;
using System.Globalization;
using UnityEngine;

public static class Program {

	public static void Main (string[] args) {
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Scenes.Register ();
		if (args.Length > 0) {
			PlayerPrefs.Load (args [0]);
		}
		Engine.LoadScene (0);
		Engine.Frame ();
		string line;
		while (!Application.isQuitting && (line = Console.ReadLine ()) != null) {
			try {
				Commands.Run (line);
			} catch (Exception e) {
				Console.WriteLine ("Error: " + (e.InnerException ?? e).Message);
			}
			Engine.Frame ();
		}
		PlayerPrefs.Save ();
	}
}
