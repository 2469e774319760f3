/*
 * xUnit tests that load Unity scenes through Play, drive them with timed waits, key presses and
 * axis input, and then check files, component fields, UI alpha, the log and scene changes. Capture
 * is the shared entry point for the screenshot tests: it sets the platform, loads the Test scene,
 * presses Capture and returns the on-screen message. SavedPath strips that message down to a path,
 * and Ending builds the expected file-name tail. The two screenshot tests share the Desktop folder
 * and empty it before they run.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ToolTests {
	/// <summary>
	/// Every screenshot assertion compares against this folder.
	/// </summary>
	static readonly string Desktop = Path.Combine (Play.Home, "Desktop");

	// The end of a shot's file name: the date and time as the game writes them, then the number.
	static string Ending (DateTime at, int n) {
		return " " + at.ToString ("yyyy-MM-dd 'at' hh.mm.ss tt", CultureInfo.InvariantCulture) + " " + n + ".png";
	}

	static string SavedPath (string text) { return text.Substring ("Screenshot saved to: ".Length); }

	/// <summary>
	/// The finally block resets the platform to LinuxPlayer even when loading or pressing throws,
	/// so a failed capture cannot leave another platform set for later tests.
	/// </summary>
	static string Capture (RuntimePlatform platform) {
		Application.platform = platform;
		try {
			Play.Load ("Test");
			// The first wait lets the scene start up, and the short wait after the press gives the
			// shot time to be written and the text updated.
			Play.Do ("wait 0.1", "press Capture", "wait 0.05");
			return Play.Get<Text> ("ScreenshotText").text;
		} finally {
			Application.platform = RuntimePlatform.LinuxPlayer;
		}
	}

	[Fact]
	public void CaptureSavesADatedPngOnTheDesktopShowsItsPathAndFlashes () {
		foreach (string old in Directory.GetFiles (Desktop)) File.Delete (old);
		DateTime before = DateTime.Now;
		string text = Capture (RuntimePlatform.OSXPlayer);
		string[] saved = Directory.GetFiles (Desktop);
		Assert.Single (saved);
		Assert.Equal (Desktop, Path.GetDirectoryName (saved[0]));
		// The second may tick over between taking before and the game naming the file, so a stamp
		// one second later is also accepted.
		Assert.True (saved[0].EndsWith (Ending (before, 0)) || saved[0].EndsWith (Ending (before.AddSeconds (1), 0)), saved[0]);
		Assert.Equal ("Screenshot saved to: " + saved[0], text);
		byte[] png = File.ReadAllBytes (saved[0]);
		// In the PNG format the eight bytes from offset 16 hold the header's width and height, so
		// this pins both the format and the image size.
		Assert.Equal (new byte[] { 137, 80, 78, 71, 0, 0, 5, 0, 0, 0, 2, 208 }, png.Take (4).Concat (png.Skip (16).Take (8)));
		Light flash = Play.Get<Light> ("Main Camera");
		Assert.InRange (flash.intensity, 6f, 8f);
		Assert.InRange (Play.Get<constantlyFadingAlt> ("ScreenshotText").myAlpha, 0.9f, 1f);
		// A second press inside this window must not write another file, and by its end the flash
		// light has gone dark.
		Play.Do ("press Capture", "wait 0.5");
		Assert.Single (Directory.GetFiles (Desktop));
		Assert.True (flash.intensity <= 0);
		Play.Do ("wait 0.6");
		Assert.Equal (0f, Play.Get<Text> ("ScreenshotText").color.a);
	}

	[Fact]
	public void TheShotTakesTheNextFreeNumberAndEachPlatformItsOwnBranch () {
		foreach (string old in Directory.GetFiles (Desktop)) File.Delete (old);
		string firstPath = SavedPath (Capture (RuntimePlatform.OSXPlayer)), first = Path.GetFileName (firstPath);
		Assert.EndsWith (" 0.png", first);
		File.Delete (firstPath);
		// The prefix is found by cutting an Ending-length tail off the real name, which works
		// because that length never varies.
		string start = first.Substring (0, first.Length - Ending (DateTime.Now, 0).Length);
		DateTime now = DateTime.Now;
		// Zero-numbered files for now and the next two seconds cover whichever second the next
		// capture lands in, so 0 is taken and the shot must use 1.
		for (int s = 0; s < 3; s++) File.WriteAllText (Path.Combine (Desktop, start + Ending (now.AddSeconds (s), 0)), "");
		Assert.EndsWith (" 1.png", Capture (RuntimePlatform.OSXPlayer));
		string windows = Capture (RuntimePlatform.WindowsPlayer);
		// On Windows the path is joined with a backslash.
		Assert.StartsWith ("Screenshot saved to: " + Desktop + "\\" + start + " ", windows);
		Assert.True (File.Exists (SavedPath (windows)));
		// Linux only reports an error, and the file count in both folders must stay the same.
		int files = Directory.GetFiles (Play.Home).Length + Directory.GetFiles (Desktop).Length;
		Assert.Equal ("Screenshot error!", Capture (RuntimePlatform.LinuxPlayer));
		Assert.Equal (files, Directory.GetFiles (Play.Home).Length + Directory.GetFiles (Desktop).Length);
	}

	[Fact]
	public void PlusMinusStepsTheSensitivityOfBodyAndCameraAndShowsTheFadingSlider () {
		Play.Load ("Test");
		Play.Do ("wait 0.1");
		MouseLook body = Play.Get<MouseLook> ("Player"), head = Play.Get<MouseLook> ("Main Camera");
		Slider slider = Play.Get<Slider> ("Slider");
		Assert.Equal (10f, slider.value);
		// Holding for half a second makes one step: 10 becomes 12, and two single presses down
		// then give 8. That is three changes, which matches the three log lines.
		Input.SetAxis ("PlusMinus", 1);
		Play.Do ("wait 0.5");
		Input.SetAxis ("PlusMinus", 0);
		Play.Do ("wait 0.05");
		Assert.Equal (new[] { 12f, 12f, 12f }, new[] { body.sensitivityX, head.sensitivityY, slider.value });
		Assert.InRange (Play.Get<Image> ("Background").color.a, 0.4f, 0.6f);
		Play.Do ("wait 0.6");
		Assert.Equal (0f, Play.Get<Image> ("Handle").color.a);
		Play.Do ("axis PlusMinus -1", "wait 0.05", "axis PlusMinus -1");
		Assert.Equal (new[] { 8f, 8f, 8f }, new[] { body.sensitivityX, head.sensitivityY, slider.value });
		Assert.Equal (3, Play.Log.Count (l => l.EndsWith ("Sensitivity!")));
		Play.Do ("axis Mouse X 1", "axis Mouse Y 1");
		// Mouse X of 1 at sensitivity 8 turns the body from 180 to 188. The camera's upward 8
		// degrees reads as 352 because Euler angles wrap into 0 to 360.
		Play.Near (new Vector3 (0, 188, 0), body.transform.eulerAngles);
		Play.Near (new Vector3 (352, 188, 0), head.transform.eulerAngles);
	}

	[Fact]
	public void TheSensitivityStaysWithinItsBounds () {
		Play.Load ("Test");
		Play.Do ("wait 0.1");
		MouseLook body = Play.Get<MouseLook> ("Player");
		// Setting the field directly leaves the slider untouched. At 18 a step up is refused, so
		// the slider stays at 10.
		body.sensitivityX = 18;
		Play.Do ("axis PlusMinus 1");
		Assert.Equal (18f, body.sensitivityX);
		Assert.Equal (10f, Play.Get<Slider> ("Slider").value);
		body.sensitivityX = 2;
		Play.Do ("axis PlusMinus -1");
		Assert.Equal (2f, body.sensitivityX);
		// A refused step down at 2 leaves the camera's sensitivity alone as well.
		Assert.Equal (10f, Play.Get<MouseLook> ("Main Camera").sensitivityY);
	}

	[Fact]
	public void HoldingEscapeDarkensThenReturnsToTheTitle () {
		Play.Load ("Test");
		Play.Do ("wait 1.1");
		escapeTheGame escape = Play.Get<escapeTheGame> ("Player");
		Assert.True (escape.darknessValue <= 0);
		// Darkness rises about one per second: 0.5 s of holding gives about 0.5, and after 1.9 s
		// it has capped at 1 without leaving yet.
		Play.Do ("hold Escape 0.5");
		Assert.InRange (escape.darknessValue, 0.45f, 0.55f);
		Play.Do ("hold Escape 0.6", "hold Escape 0.8");
		Assert.Equal (1f, escape.darknessValue, 1);
		Assert.Equal ("Test", Engine.sceneName);
		Play.Do ("hold Escape 0.2");
		Assert.Equal ("Title", Engine.sceneName);
	}

	[Fact]
	public void LettingGoOfEscapeBeforeDarkFadesBack () {
		Play.Load ("Test");
		Play.Do ("wait 1.1", "hold Escape 0.8");
		escapeTheGame escape = Play.Get<escapeTheGame> ("Player");
		Play.Do ("wait 0.5");
		// A 0.8 s hold then 0.5 s released gives about 0.3, so darkness falls back at roughly the
		// rate it rose.
		Assert.InRange (escape.darknessValue, 0.25f, 0.35f);
		Play.Do ("wait 2.5");
		Assert.True (escape.darknessValue <= 0);
		Assert.Equal ("Test", Engine.sceneName);
	}

	[Fact]
	public void TheOldGeneratorBuildsStraightHallsAndTwoMoreAtEachJunction () {
		Play.Load ("OldHalls");
		Play.Do ("wait 0.1");
		Transform hall = GameObject.Find ("Hall").transform;
		Transform[] blocks = hall.Cast<Transform> ().Where (b => b.name == "HallBlock").ToArray ();
		Assert.True (blocks.Length % 2 == 1 && blocks.Length >= 5 && blocks.Length <= 15);
		for (int i = 0; i < blocks.Length; i++) {
			string[] parts = blocks[i].Cast<Transform> ().Select (p => p.name).ToArray ();
			// Blocks step 4 units along -z from -4, so 5 blocks end at -20 and the junction sits
			// at -24. Even-index blocks carry lights and paintings, and odd-index blocks carry
			// doors.
			Assert.Equal (-4f * (i + 1), blocks[i].position.z, 3);
			Assert.Equal (i % 2 == 0 ? new[] { "Floor(Clone)", "EmptyWall(Clone)", "EmptyWall(Clone)", "CeilingLight(Clone)", "Painting(Clone)", "Painting(Clone)" } : new[] { "Floor(Clone)", "DoorWall(Clone)", "DoorWall(Clone)" }, parts);
		}
		Transform junction = hall.Find ("JunctionBlock");
		Assert.Equal (-4f * (blocks.Length + 1), junction.position.z, 3);
		Vector3 at = junction.position;
		// The box collider sits 6 units to -x of the junction, and its child named JunctionBlock
		// makes it look like generated hall.
		GameObject blocker = new GameObject ("Blocker");
		blocker.transform.position = at + new Vector3 (-6, 0, 0);
		blocker.AddComponent<BoxCollider> ();
		new GameObject ("JunctionBlock").transform.parent = blocker.transform;
		// Reaching the junction's z destroys the blocker and builds exactly one new hall. That
		// hall has ends more than 19 units out on each side, and the old hall is kept.
		Play.Do ("move 0 1 " + at.z, "wait 0.1");
		Assert.True (blocker == null);
		Assert.Contains ("Hit foreign object! It is named: Blocker", Play.Log);
		Transform[] halls = Play.Named ("Hall").Select (h => h.transform).Where (h => h != hall).ToArray ();
		Assert.Single (halls);
		Assert.NotNull (GameObject.Find ("SavedJunction"));
		float[] ends = halls[0].Cast<Transform> ().Where (b => b.name == "JunctionBlock").Select (j => j.position.x - at.x).OrderBy (x => x).ToArray ();
		Assert.True (ends[0] < -19 && ends[1] > 19);
		Assert.True (hall != null);
		Play.NoErrors ();
	}
}
