// The start: dotnet run --project example -- [SCENE] < steps.txt
using System;
using UnityEngine;

public static class Program {
	public static int Main (string[] args) {
		Host.Start (args.Length > 0 ? args[0] : "Title");
		for (string line; !Engine.quitRequested && (line = Console.ReadLine ()) != null;) {
			string said;
			try {
				said = Host.Step (line);
			} catch (Exception e) {
				said = "Step failed: " + line + " (" + e.Message + ")";
			}
			if (said != "") Console.WriteLine (said);
		}
		if (Engine.quitRequested) Console.WriteLine ("The game quit.");
		return 0;
	}
}
