/*
 * Tests doors, paintings, the bonus room and its computer through Play. FaceFirstDoor and
 * FaceComputer each reload a scene and then place and aim the player, so every call starts from a
 * fresh scene. Tests set the key number to match a door's placard, or to miss it by one. The
 * secret counter is read from PlayerPrefs before loading, so expected values follow from whatever
 * count is already stored.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoomTests {
	/// <summary>Enters the hotel and stands before the first door of the hall to the right.</summary>
	static Transform FaceFirstDoor () {
		Play.Load ("Test");
		Play.Do ("wait 0.1", "move 0 1 0", "wait 0.1");
		// The right hall lies at x < -2, and taking the largest x picks its door nearest the
		// junction.
		Transform door = Play.Named ("Door0").Select (d => d.transform).Where (d => d.position.x < -2).OrderByDescending (d => d.position.x).First ();
		// The player stands one unit from the door and looks at a point at door height one unit
		// further along negative z.
		Play.Do ("move " + door.position.x + " 1 -1", "look " + door.position.x + " 1.6 -2");
		return door;
	}

	static string Number (Transform door) { return door.Find ("Placard").GetComponent<placardNumbers> ().numString; }

	/// <summary>
	/// Knocks at 0 s, presses again at 0.5 s and again at 1.6 s. Only the last press may open the
	/// door, and it must open only once. The scene name must switch to Victory at once, while its
	/// load is logged only once after the next 2 s.
	/// </summary>
	[Fact]
	public void KnockingPlaysAKnockResetsTheRoomAndTheKeysDoorLoadsTheRoomOnce () {
		Transform door = FaceFirstDoor ();
		Play.Get<KeyCard> ("Player").keyNumber = int.Parse (Number (door));
		Play.Do ("press Interact");
		AudioSource knocker = door.Find ("Knocker").GetComponent<AudioSource> ();
		Assert.True (knocker.isPlaying);
		Assert.Contains (knocker.clip, Play.Get<Interactor> ("Player").doorKnocks);
		// The knock's volume and pitch are expected to vary within 0.8–1 and 0.95–1.15.
		Assert.InRange (knocker.volume, 0.8f, 1f);
		Assert.InRange (knocker.pitch, 0.95f, 1.15f);
		Assert.False (door.Find ("Sounds").GetComponent<AudioSource> ().isPlaying);
		Play.Do ("wait 0.5", "press Interact", "wait 0.9");
		Assert.DoesNotContain ("Opening door!", Play.Log);
		Play.Do ("wait 0.2", "press Interact", "wait 1");
		Assert.Single (Play.Log, "Opening door!");
		Assert.Equal ("Victory", Engine.sceneName);
		Play.Do ("wait 2");
		Assert.Single (Play.Log, "Loaded scene Victory");
	}

	[Fact]
	public void AWrongDoorOrADoorOutOfReachLoadsNothing () {
		Transform door = FaceFirstDoor ();
		// A key one higher than the door's number makes a knock, which leaves a clip on the
		// knocker, but the door must not open.
		Play.Get<KeyCard> ("Player").keyNumber = int.Parse (Number (door)) + 1;
		Play.Do ("press Interact", "wait 3");
		Assert.True (door.Find ("Knocker").GetComponent<AudioSource> ().clip != null);
		Assert.DoesNotContain ("Opening door!", Play.Log);
		door = FaceFirstDoor ();
		Play.Get<KeyCard> ("Player").keyNumber = int.Parse (Number (door));
		// Standing at z 0.5 puts the player 1.5 units further from the door than FaceFirstDoor
		// does. The knocker must get no clip and the scene must stay Test.
		Play.Do ("move " + door.position.x + " 1 0.5", "look " + door.position.x + " 1.6 -2", "press Interact", "wait 3");
		Assert.Null (door.Find ("Knocker").GetComponent<AudioSource> ().clip);
		Assert.Equal ("Test", Engine.sceneName);
	}

	[Fact]
	public void InteractStraightensACrookedPaintingEitherWayAndLeavesALevelOneAlone () {
		// Stands `away` units along z from the painting, looks at its centre and presses Interact.
		string[] Click (Transform p, float away) { return new[] { "move " + p.position.x + " 1 " + (p.position.z + away), "look " + p.position.x + " " + p.position.y + " " + p.position.z, "press Interact" }; }
		Transform painting = null;
		float yaw = 0;
		// Tilts of +2 and -2 must both start the turning sound and be halfway straightened after 1
		// s. A level painting (0) must stay silent. Every case must be exactly level again 7 s
		// after the click.
		foreach (float tilt in new[] { 2f, -2f, 0f }) {
			Play.Load ("Test");
			Play.Do ("wait 0.1", "move 0 1 0", "wait 0.1");
			painting = Play.Named ("Offset0").Select (p => p.transform).Where (p => p.position.x < -2).OrderByDescending (p => p.position.x).First ();
			yaw = painting.eulerAngles.y;
			painting.eulerAngles = new Vector3 (0, yaw, tilt);
			Play.Do (Click (painting, 0.6f));
			Assert.Equal (tilt != 0, painting.GetComponent<AudioSource> ().isPlaying);
			Play.Do ("wait 1");
			// DeltaAngle turns a reading such as 358 into -2, so the size of the tilt can be
			// checked the same way in both directions.
			if (tilt != 0) Assert.InRange (Mathf.Abs (Mathf.DeltaAngle (0, painting.eulerAngles.z)), 0.1f, 1.9f);
			Play.Do ("wait 6");
			Play.Near (new Vector3 (0, yaw, 0), painting.eulerAngles);
		}
		// The painting across the hall is clicked while the first still turns: each is straightened on its own.
		Transform other = painting.parent.Find ("Offset");
		float otherYaw = other.eulerAngles.y;
		// This is the painting kept from the last loop pass, which had tilt 0; it is tilted again
		// for the pairing below.
		painting.eulerAngles = new Vector3 (0, yaw, 2);
		other.eulerAngles = new Vector3 (0, otherYaw, -2);
		Play.Do (Click (painting, 0.6f));
		Play.Do ("wait 0.3");
		// The other painting hangs on the facing wall, so the player stands on the other side of
		// it, at -0.6.
		Play.Do (Click (other, -0.6f));
		Play.Do ("wait 8");
		Play.Near (new Vector3 (0, yaw, 0), painting.eulerAngles);
		Play.Near (new Vector3 (0, otherYaw, 0), other.eulerAngles);
		Play.NoErrors ();
	}

	/// <summary>
	/// Reads the room size from the second and third log lines. It counts the floor, the sky box
	/// ring and the props, checks where the props stand and that the columns are on the 4-unit
	/// grid, then checks that the sky gradient and the materials share one colour scheme.
	/// </summary>
	[Fact]
	public void TheMysteryRoomIsAWalledGridWithPropsAComputerAndOneColourScheme () {
		Play.Load ("Victory");
		Play.Do ("wait 0.1");
		// Play.Load clears the log, so Log[1] and Log[2] are the second and third lines written
		// after the Victory scene starts.
		int halfWidth = int.Parse (Play.Log[1]), halfLength = int.Parse (Play.Log[2]);
		Assert.Equal (halfWidth * 2 + 1, halfLength);
		Transform room = GameObject.Find ("MysteryRoom").transform;
		Transform[] parts = room.Cast<Transform> ().ToArray ();
		int Count (string name) { return parts.Count (p => p.name == name + "(Clone)"); }
		Assert.Equal (halfLength * halfLength, Count ("AesFloor"));
		// A ring one tile wide around the floor: with halfLength 5 that is 49 - 25 = 24 sky box
		// pieces.
		Assert.Equal ((halfLength + 2) * (halfLength + 2) - halfLength * halfLength, Count ("SkyBox"));
		Assert.InRange (Count ("Palm"), 10, 19);
		Assert.InRange (Count ("Cone"), 2, 9);
		Assert.InRange (Count ("Cube"), 0, 9);
		Assert.Equal (0, Count ("Sphere"));
		Assert.InRange (Count ("Column"), 3, 11);
		foreach (Transform prop in parts.Where (p => p.name != "AesFloor(Clone)" && p.name != "SkyBox(Clone)" && p.name != "Computer(Clone)")) {
			Assert.InRange (prop.position.x, -halfWidth * 4, halfWidth * 4);
			// Props must lie between z -4 and -4·halfLength, and within ±4·halfWidth in x.
			Assert.InRange (prop.position.z, -halfLength * 4, -4);
			if (prop.name == "Column(Clone)") Assert.True (prop.position.x % 4 == 0 && prop.position.z % 4 == 0);
		}
		Assert.Equal (new Vector3 (0, 0, -halfLength * 4 - 1), room.Find ("Computer(Clone)").position);
		AestheticMaker looks = Play.Get<AestheticMaker> ("BonusRoom");
		GradientBackground sky = looks.playerCamera.GetComponent<GradientBackground> ();
		Assert.Equal (looks.myColor, sky.topColor);
		// The gradient plane's vertex colours must be bottom, bottom, top, top, in the mesh's
		// vertex order.
		Assert.Equal (new[] { sky.bottomColor, sky.bottomColor, sky.topColor, sky.topColor }, GameObject.Find ("Gradient Plane").GetComponent<MeshFilter> ().mesh.colors);
		Assert.Equal (looks.myMaterial.color, looks.myMaterial2.color);
		Assert.Equal (sky.bottomColor, looks.myMaterial4.color);
		Assert.Contains (Play.Get<TempBonusRoomMaker> ("BonusRoom").aesFloorMat.mainTexture, Play.Get<TempBonusRoomMaker> ("BonusRoom").aesFloorTexes);
		Play.NoErrors ();
	}

	/// <summary>
	/// With a top colour such as (1, 0.1, 0.5), the first material must be 0.85 of it, (0.85,
	/// 0.085, 0.425), and the third 0.7 of it and fully opaque. The pale colour must keep 1 in the
	/// same channel and have a minimum of 0.1 + 0.3 = 0.4.
	/// </summary>
	[Fact]
	public void TheColoursStepDownFromTheDrawnHue () {
		Play.Load ("Victory");
		Play.Do ("wait 0.1");
		AestheticMaker looks = Play.Get<AestheticMaker> ("BonusRoom");
		float[] Rgb (Color c) { return new[] { c.r, c.g, c.b }; }
		float[] top = Rgb (looks.myColor);
		Assert.Equal (1f, top.Max (), 4);
		Assert.InRange (top.Min (), 0f, 0.25f);
		Assert.Equal (top.Select (v => v * 0.85f), Rgb (looks.myMaterial.color), new Near ());
		Assert.Equal (top.Select (v => v * 0.7f), Rgb (looks.myMaterial3.color), new Near ());
		Assert.Equal (1f, looks.myMaterial3.color.a);
		float[] pale = Rgb (looks.myMaterial4.color);
		Assert.Equal (1f, pale.Max (), 4);
		Assert.Equal (top.Min () + 0.3f, pale.Min (), 4);
		for (int i = 0; i < 3; i++) Assert.Equal (System.Array.IndexOf (top, top.Max ()) == i, pale[i] == pale.Max ());
	}

	/// <summary>
	/// Compares floats within 1e-4 for the sequence checks. GetHashCode returns the same value for
	/// every float, so Equals does all the work.
	/// </summary>
	class Near : System.Collections.Generic.IEqualityComparer<float> {
		public bool Equals (float a, float b) { return System.Math.Abs (a - b) < 1e-4f; }
		public int GetHashCode (float v) { return 0; }
	}

	static CompControl FaceComputer () {
		Play.Load ("Victory");
		Play.Do ("wait 0.1");
		Vector3 monitor = GameObject.Find ("Monitor").transform.position;
		// The player stands one unit past the monitor along z and looks at it at height 1.5.
		Play.Do ("move 0 1 " + (monitor.z + 1), "look 0 1.5 " + monitor.z);
		return Play.Get<CompControl> ("Computer(Clone)");
	}

	/// <summary>
	/// The counter goes up by one on each load and wraps to 0 after 4. For example, a stored 3
	/// becomes 4 and then 0, and a stored 4 becomes 0 and then 1, which is what (secret+2)%5 gives.
	/// After one press, Screen1 must be the only screen shown, and exactly eight chirps must play,
	/// all by frame 45.
	/// </summary>
	[Fact]
	public void InteractOnTheComputerShowsTheNextScreenWithChirpsAndTheSecretAdvancesEveryLoad () {
		int secret = PlayerPrefs.HasKey ("secret") ? PlayerPrefs.GetInt ("secret") : 0;
		CompControl comp = FaceComputer ();
		Assert.StartsWith ("<b>Secret #" + (secret + 1) + "</b>", comp.screen5[0].GetComponent<Text> ().text);
		Assert.Equal (secret >= 4 ? 0 : secret + 1, PlayerPrefs.GetInt ("secret"));
		Play.Do ("press Interact");
		Assert.Equal (1, comp.currentScreen);
		// Lists the active Screen1 objects first and then every active Screen0 to Screen6 apart
		// from Screen1; the result must be the single name Screen1.
		Assert.Equal (new[] { "Screen1" }, Play.Named ("Screen1").Concat (Enumerable.Range (0, 7).Where (i => i != 1).SelectMany (i => Play.Named ("Screen" + i))).Select (s => s.name));
		AudioSource sound = comp.transform.Find ("Sound").GetComponent<AudioSource> ();
		int chirps = sound.isPlaying ? 1 : 0;
		// A chirp is counted whenever the sound is playing and its time has jumped back below the
		// previous frame's time, which means a clip restarted.
		for (float last = sound.time, i = 0; i < 90; i++, last = sound.time) {
			Play.Do ("wait 0.0166");
			if (sound.isPlaying && sound.time < last) chirps++;
			if (i == 45) Assert.Equal (8, chirps);
		}
		Assert.Equal (8, chirps);
		Assert.Contains (sound.clip, comp.GetComponent<MacSound> ().mySounds);
		FaceComputer ();
		Assert.Equal (secret >= 3 ? (secret + 2) % 5 : secret + 2, PlayerPrefs.GetInt ("secret"));
	}

	[Fact]
	public void TheSecretCounterAndTheScreensWrap () {
		// A stored 4 must show Secret #5 and wrap to 0. A stored 7 is out of range and must show
		// the ERROR text.
		PlayerPrefs.SetInt ("secret", 4);
		CompControl comp = FaceComputer ();
		Assert.StartsWith ("<b>Secret #5</b>", comp.screen5[0].GetComponent<Text> ().text);
		Assert.Equal (0, PlayerPrefs.GetInt ("secret"));
		PlayerPrefs.SetInt ("secret", 7);
		comp = FaceComputer ();
		Assert.Equal ("<b>ERROR</b>", comp.screen5[0].GetComponent<Text> ().text);
		// Seven calls of NextScreen must bring a computer that starts on screen 0 back to screen
		// 0.
		for (int i = 0; i < 7; i++) comp.NextScreen ();
		Assert.Equal (0, comp.currentScreen);
		Assert.True (comp.screen0[0].activeInHierarchy);
		// Screen6's object is inactive after the wrap, and Play.Named finds only active objects,
		// so it must not be in the list.
		Assert.DoesNotContain (comp.screen6[0], Play.Named ("Screen6"));
	}
}
