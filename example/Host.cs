// The host: plays Unity's part for the game. It loads a scene, runs 60 frames a second of game
// time, and turns typed steps into input, moves, looks, UI clicks and reads of the game's values.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Host {
	public const float FrameTime = 1f / 60f;

	public static void Start (string scene) {
		Scenes.RegisterAll ();
		Engine.quitRequested = false;
		Engine.LoadScene (scene);
	}

	/// <summary>Runs frames for that many seconds of game time, or until the game quits.</summary>
	public static void Wait (float seconds) {
		int frames = Math.Max (1, (int)Math.Round (seconds / FrameTime));
		for (int i = 0; i < frames && !Engine.quitRequested; i++) Engine.Frame (FrameTime);
	}

	static float Number (string text) { return float.Parse (text, CultureInfo.InvariantCulture); }

	static Vector3 Point (string[] words, int at) { return new Vector3 (Number (words[at]), Number (words[at + 1]), Number (words[at + 2])); }

	/// <summary>The active objects of that name that carry a component of that type name.</summary>
	static Component[] Parts (string objectName, string componentName) {
		return UnityEngine.Object.FindObjectsOfType<Component> ().Where (c => c.name == objectName && c.GetType ().Name == componentName).ToArray ();
	}

	static string Show (object value) {
		if (value is string text) return text;
		if (value is System.Collections.IEnumerable list) return "[" + string.Join (", ", list.Cast<object> ()) + "]";
		return Convert.ToString (value, CultureInfo.InvariantCulture);
	}

	static string Path (Transform t) { return t.parent == null ? t.name : Path (t.parent) + "/" + t.name; }

	/// <summary>Plays one typed step; returns what it prints.</summary>
	public static string Step (string line) {
		string[] words = line.Trim ().Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith ("#")) return "";
		switch (words[0]) {
		case "press":
			Input.SetButton (words[1], true);
			Wait (FrameTime);
			Input.SetButton (words[1], false);
			return "";
		case "hold":
			Input.SetButton (words[1], true);
			Wait (Number (words[2]));
			Input.SetButton (words[1], false);
			return "";
		case "axis":
			Input.SetAxis (words[1] + (words.Length > 3 ? " " + words[2] : ""), Number (words[words.Length - 1]));
			Wait (FrameTime);
			Input.SetAxis (words[1] + (words.Length > 3 ? " " + words[2] : ""), 0);
			return "";
		case "wait":
			Wait (Number (words[1]));
			return "";
		case "move":
			GameObject.Find ("Player").transform.position = Point (words, 1);
			return "";
		case "look":
			UnityEngine.Camera.main.transform.LookAt (Point (words, 1));
			return "";
		case "call":
			foreach (Component c in Parts (words[1], words[2])) {
				MethodInfo m = c.GetType ().GetMethod (words[3], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				m.Invoke (c, words.Length > 4 ? new object[] { words[4] } : null);
			}
			return "";
		case "get":
			return string.Join ("\n", Parts (words[1], words[2]).Select (c => {
				Type t = c.GetType ();
				object value = t.GetField (words[3], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.GetValue (c)
					?? t.GetProperty (words[3])?.GetValue (c);
				return Path (c.transform) + " " + c.transform.position + " " + words[3] + " = " + Show (value);
			}));
		default:
			return "Unknown step: " + line;
		}
	}
}
