// Engine stand-in: Unity's static services (time, input, application, saved preferences, screen,
// log, immediate GUI, scene manager), holding their values; the host sets the input.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Runtime.InteropServices;

namespace UnityEngine {

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	/// <summary>Buttons and axes by name; the host presses, holds, releases and sets them.</summary>
	public static class Input {
		static readonly HashSet<string> held = new HashSet<string> (), down = new HashSet<string> ();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float> ();

		public static bool GetButton (string buttonName) { return held.Contains (buttonName); }
		public static bool GetButtonDown (string buttonName) { return down.Contains (buttonName); }
		public static float GetAxisRaw (string axisName) { return axes.TryGetValue (axisName, out float v) ? v : 0f; }
		/// <summary>
		/// Returns the raw value with no smoothing, unlike Unity, where GetAxis eases toward the
		/// input by the axis's sensitivity and gravity.
		/// </summary>
		public static float GetAxis (string axisName) { return GetAxisRaw (axisName); }

		public static void SetButton (string buttonName, bool pressed) {
			if (pressed && held.Add (buttonName)) down.Add (buttonName);
			if (!pressed) held.Remove (buttonName);
		}

		public static void SetAxis (string axisName, float value) { axes[axisName] = value; }

		internal static void EndFrame () { down.Clear (); }
	}

	public static class Application {
		static RuntimePlatform? chosen;

		/// <summary>The OS that runs it, unless set.</summary>
		public static RuntimePlatform platform {
			get {
				if (chosen.HasValue) return chosen.Value;
				if (RuntimeInformation.IsOSPlatform (OSPlatform.Windows)) return RuntimePlatform.WindowsPlayer;
				return RuntimeInformation.IsOSPlatform (OSPlatform.OSX) ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
			}
			set { chosen = value; }
		}

		public static void LoadLevel (string name) { Engine.RequestLoad (name); }
		public static void Quit () { Engine.quitRequested = true; }

		/// <summary>Writes a blank PNG of the screen's size times superSize.</summary>
		public static void CaptureScreenshot (string filename, int superSize) {
			int scale = Math.Max (1, superSize), width = Screen.width * scale, height = Screen.height * scale;
			string folder = Path.GetDirectoryName (Path.GetFullPath (filename));
			if (!Directory.Exists (folder)) {
				Engine.Error ("Failed to store screen shot (" + filename + ")");
				return;
			}
			MemoryStream pixels = new MemoryStream ();
			using (ZLibStream z = new ZLibStream (pixels, CompressionLevel.Optimal, true)) {
				byte[] row = new byte[1 + width * 3];
				for (int y = 0; y < height; y++) z.Write (row, 0, row.Length);
			}
			using (FileStream file = File.Create (filename)) {
				file.Write (new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
				byte[] header = new byte[13];
				BigEndian (header, 0, width);
				BigEndian (header, 4, height);
				header[8] = 8; header[9] = 2;
				Chunk (file, "IHDR", header);
				Chunk (file, "IDAT", pixels.ToArray ());
				Chunk (file, "IEND", new byte[0]);
			}
		}

		static void BigEndian (byte[] into, int at, int value) {
			for (int i = 0; i < 4; i++) into[at + i] = (byte)(value >> (24 - 8 * i));
		}

		static void Chunk (Stream to, string type, byte[] data) {
			byte[] length = new byte[4], crc = new byte[4];
			BigEndian (length, 0, data.Length);
			byte[] body = new byte[4 + data.Length];
			for (int i = 0; i < 4; i++) body[i] = (byte)type[i];
			data.CopyTo (body, 4);
			uint c = 0xFFFFFFFF;
			foreach (byte b in body) {
				c ^= b;
				for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
			}
			BigEndian (crc, 0, (int)~c);
			to.Write (length);
			to.Write (body);
			to.Write (crc);
		}
	}

	/// <summary>Whole numbers kept by key in a file under the user's data folder, so they last between runs.</summary>
	public static class PlayerPrefs {
		static string FilePath {
			get { return Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData), "unity-stand-in", "playerprefs.txt"); }
		}

		static Dictionary<string, int> Load () {
			Dictionary<string, int> prefs = new Dictionary<string, int> ();
			if (File.Exists (FilePath))
				foreach (string line in File.ReadAllLines (FilePath)) {
					int eq = line.LastIndexOf ('=');
					if (eq > 0 && int.TryParse (line.Substring (eq + 1), out int v)) prefs[line.Substring (0, eq)] = v;
				}
			return prefs;
		}

		public static bool HasKey (string key) { return Load ().ContainsKey (key); }
		public static int GetInt (string key) { return Load ().TryGetValue (key, out int v) ? v : 0; }

		public static void SetInt (string key, int value) {
			Dictionary<string, int> prefs = Load ();
			prefs[key] = value;
			Directory.CreateDirectory (Path.GetDirectoryName (FilePath));
			List<string> lines = new List<string> ();
			foreach (KeyValuePair<string, int> kv in prefs) lines.Add (kv.Key + "=" + kv.Value);
			// Each SetInt writes the file at once, whereas Unity keeps changes in memory until
			// PlayerPrefs.Save or quitting.
			File.WriteAllLines (FilePath, lines);
		}
	}

	public static class Screen {
		public static int width = 1280, height = 720;
		public static bool showCursor = true, lockCursor;
	}

	public static class Debug {
		public static void Log (object message) { Engine.OnLog (message == null ? "Null" : message.ToString ()); }
		/// <summary>
		/// Draws nothing here; in Unity the line shows only in the Scene view.
		/// </summary>
		public static void DrawRay (Vector3 start, Vector3 dir, Color color, float duration, bool depthTest) { }
	}

	/// <summary>Immediate-mode GUI: holds the colour; draws nothing.</summary>
	public static class GUI {
		public static Color color = Color.white;
		public static void DrawTexture (Rect position, Texture image) { }
		public static void DrawTexture (Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) { }
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		public static void LoadScene (string sceneName) { Engine.RequestLoad (sceneName); }
	}
}
