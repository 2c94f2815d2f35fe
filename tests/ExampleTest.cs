using System;
using System.IO;
using System.Linq;
using UnityEngine;

// Drives the example as a user does: the commands typed in, the screens that it prints out. Each
// test starts with no saved settings and the phone held flat.
public abstract class ExampleTest {
	protected const string Level1 = "touch 400 290\ntouch 400 290";

	protected ExampleTest () {
		PlayerPrefs.DeleteAll();
		Input.acceleration = new Vector3();
	}

	// Each screen as its lines, the first being the loaded level.
	protected static string[][] Screens (params string[] commands) {
		var output = new StringWriter();
		Program.Run(new StringReader(string.Join("\n", commands)), output);
		return output.ToString().Split("== level ", StringSplitOptions.RemoveEmptyEntries)
			.Select(screen => screen.Split('\n', StringSplitOptions.RemoveEmptyEntries)).ToArray();
	}

	protected static string[] Last (params string[] commands) {
		return Screens(commands).Last();
	}
}
