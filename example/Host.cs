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

	/// <summary>The parts named from words[1] on, where an object's name may hold spaces; the next word is returned in at.</summary>
	static Component[] Parts (string[] words, out int at) {
		for (at = 2; at < words.Length - 1; at++) {
			Component[] found = Parts (string.Join (" ", words, 1, at - 1), words[at]);
			if (found.Length > 0) return found;
		}
		return new Component[0];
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
			string axis = string.Join (" ", words, 1, words.Length - 2);
			Input.SetAxis (axis, Number (words[words.Length - 1]));
			Wait (FrameTime);
			Input.SetAxis (axis, 0);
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
			foreach (Component c in Parts (words, out int call)) {
				MethodInfo m = c.GetType ().GetMethod (words[call + 1], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				m.Invoke (c, words.Length > call + 2 ? new object[] { words[call + 2] } : null);
			}
			return "";
		case "get":
			string member = words[words.Length - 1];
			return string.Join ("\n", Parts (words, out int _).Select (c => {
				Type t = c.GetType ();
				object value = t.GetField (member, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.GetValue (c)
					?? t.GetProperty (member)?.GetValue (c);
				return Path (c.transform) + " " + c.transform.position + " " + member + " = " + Show (value);
			}));
		default:
			return "Unknown step: " + line;
		}
	}
}
