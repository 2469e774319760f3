/*
 * Drives the hotel and title scenes through Play and checks the results. Each test loads a scene,
 * moves it forward with scripted wait, move and press steps, then reads components from named
 * objects and checks numbers, positions, audio and log lines. Two helpers read one junction's two
 * placard texts and collect the door numbers of chunks on one side of the origin, chosen by a
 * position predicate. Every test starts with Play.Load, which clears the log and the error count,
 * so Play.Log and Play.NoErrors only see what happened since that load.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class HallTests {
	/// <summary>
	/// Play.Get calls GameObject.Find, which returns null for a name it cannot find, so a wrong
	/// name fails with a null reference rather than a failed assertion.
	/// </summary>
	static junctionData Junction (string name) { return Play.Get<junctionData> (name); }

	static string[] Placards (GameObject junction) {
		// The order is fixed, top placard first and bottom placard second, and that is the order
		// the expected arrays in the tests use.
		return new[] { "TopPlacard", "BottomPlacard" }.Select (p => junction.transform.Find (p).GetComponent<placardNumbers> ().numString).ToArray ();
	}

	/// <summary>The door numbers of the chunks in the given direction from the origin.</summary>
	static List<int> Doors (System.Func<Vector3, bool> where) {
		// Each door chunk adds two numbers, one from each of its placards via Play.Numbers, and
		// they come out unsorted, so callers sort before comparing; int.Parse throws if a door
		// placard holds anything but digits.
		return Play.Named ("DoorChunk(Clone)").Where (c => where (c.transform.position)).SelectMany (Play.Numbers).Select (int.Parse).ToList ();
	}

	/// <summary>
	/// At 0.5 s the fade is expected to be about half done. After one second of walking to z 10,
	/// the key is expected at (0.3, 1.2, 9.5) within 0.01, which means it has followed the player,
	/// and the fade is expected to be finished.
	/// </summary>
	[Fact]
	public void HotelStartsWithTheKeyNumberOnTheHeldKeyFadingInWithTheCursorLocked () {
		Play.Load ("Test");
		Play.Do ("wait 0.5");
		int key = Play.Get<KeyCard> ("Player").keyNumber;
		Assert.InRange (key, 17, 983);
		Transform placard = GameObject.Find ("Key").transform.Find ("Placard");
		Assert.Equal (key.ToString (), placard.GetComponent<placardNumbers> ().numString);
		// One glyph child per character, so a three-digit key such as 417 needs exactly three
		// children under Numbers.
		Assert.Equal (key.ToString ().Length, placard.Find ("Numbers").childCount);
		Assert.InRange (Camera.main.GetComponent<niceFade> ().darknessValue, 0.4f, 0.6f);
		Assert.True (Screen.lockCursor);
		Assert.False (Screen.showCursor);
		Play.Do ("move 0 1 10", "wait 1");
		Assert.True (Vector3.Distance (new Vector3 (0.3f, 1.2f, 9.5f), GameObject.Find ("Key").transform.position) < 0.01f);
		Assert.True (Camera.main.GetComponent<niceFade> ().darknessValue <= 0);
		Play.NoErrors ();
	}

	/// <summary>
	/// The placards read "&lt;first-last" and "first-last&gt;". For example, start 100, left 9 and
	/// right 7 give "&lt;100-107" and "108-113&gt;": start+left-2 = 107, start+left-1 = 108,
	/// start+left+right-3 = 113.
	/// </summary>
	[Fact]
	public void EnteringTheFirstJunctionBuildsThreeHallsNumberedAsItsPlacardsSay () {
		Play.Load ("Test");
		Play.Do ("wait 0.1", "move 0 1 0", "wait 0.1");
		GameObject initial = GameObject.Find ("InitialJunctionChunk");
		Assert.Null (initial.transform.Find ("TempWall1"));
		Assert.Null (initial.transform.Find ("TempLight2"));
		junctionData data = initial.GetComponent<junctionData> ();
		int start = data.startingNumber, left = data.leftHallLength, right = data.rightHallLength;
		Assert.Equal (new[] { "<" + start + "-" + (start + left - 2), (start + left - 1) + "-" + (start + left + right - 3) + ">" }, Placards (initial));
		// Positive x is the hall called left here and negative x the right one; z > 2 is the hall
		// behind the player, which leads to the naughty junction.
		List<int> leftDoors = Doors (p => p.x > 2), rightDoors = Doors (p => p.x < -2), behind = Doors (p => p.z > 2);
		// A hall of length 9 holds 8 numbers, 100 to 107 in the example, spread two to a chunk
		// over four door chunks.
		Assert.Equal (Enumerable.Range (start, left - 1), leftDoors.OrderBy (n => n));
		Assert.Equal (Enumerable.Range (start + left - 1, right - 1), rightDoors.OrderBy (n => n));
		Assert.Equal (Enumerable.Range (data.otherHallNumber, data.otherHallLength - 1), behind.OrderBy (n => n));
		// Junctions are 4 units per chunk past the hall's end, so a right hall of 7 puts the
		// farthest junction at x = -32, checked to 3 decimal places.
		Assert.Equal (-4f * (right + 1), Play.Named ("JunctionChunk(Clone)").Min (j => j.transform.position.x), 3);
		Assert.Equal (4f * (left + 1), Play.Named ("JunctionChunk(Clone)").Max (j => j.transform.position.x), 3);
		GameObject naughty = GameObject.Find ("JunctionChunkNaughty");
		Assert.Equal (4f * (data.otherHallLength + 1), naughty.transform.position.z, 3);
		junctionData next = naughty.GetComponent<junctionData> ();
		Assert.Equal (new[] { "<" + next.startingNumber + "-" + (next.startingNumber + next.leftHallLength - 2), (next.startingNumber + next.leftHallLength - 1) + "-" + (next.startingNumber + next.leftHallLength + next.rightHallLength - 3) + ">" }, Placards (naughty));
		// All three hall lengths must be odd and between 7 and 13 inclusive, so only 7, 9, 11 and
		// 13 pass.
		Assert.All (new[] { left, right, data.otherHallLength }, n => Assert.True (n % 2 == 1 && n >= 7 && n <= 13));
		// Every object in the scene must sit under one of these four roots, which fails the test
		// on any leftover object created outside them.
		Assert.All (UnityEngine.Object.FindObjectsOfType<GameObject> (), go => Assert.Contains (go.transform.root.name, new[] { "Player", "Key", "Canvas", "Hall" }));
		Play.NoErrors ();
	}

	/// <summary>
	/// The first half steps forward onto the right-hand junction and then back to the origin. The
	/// second half reloads and walks back through the naughty junction. Each move must remove the
	/// halls left behind.
	/// </summary>
	[Fact]
	public void WalkingForwardBackwardAndNaughtyReplacesJunctionsAndRemovesOldHalls () {
		Play.Load ("Test");
		Play.Do ("wait 0.1", "move 0 1 0", "wait 0.1");
		int startingNumber = Junction ("InitialJunctionChunk").startingNumber;
		GameObject behindHall = GameObject.Find ("JunctionChunkNaughty").transform.parent.gameObject;
		// The junction with the smallest x is the one at the end of the negative-x hall.
		Vector3 right = Play.Named ("JunctionChunk(Clone)").OrderBy (j => j.transform.position.x).First ().transform.position;
		Play.Do ("move " + right.x + " 1 0", "wait 0.1");
		Assert.Contains ("Player moved forward!", Play.Log);
		// The check uses == and not Assert.Null because Unity's overloaded == reports a destroyed
		// object as equal to null, while its C# reference is still there.
		Assert.True (behindHall == null);
		Assert.Null (GameObject.Find ("InitialJunctionChunk"));
		junctionData alt = Junction ("JunctionChunkAlt(Clone)");
		// After the step forward, the new junction is expected at the origin and to carry the same
		// starting number as the junction the player entered first.
		Play.Near (Vector3.zero, alt.transform.position);
		Assert.Equal (startingNumber, alt.startingNumber);
		GameObject forwardHall = Play.Get<newHallwayGen> ("Player").lastHallGenerated;
		Play.Do ("move 0 1 0", "wait 0.1");
		Assert.Contains ("Player moved backwards...", Play.Log);
		Assert.True (forwardHall == null);
		Assert.NotNull (GameObject.Find ("JunctionChunkNaughty"));
		// Exactly one junction must again stand where the right junction was, so stepping back
		// rebuilds it once and does not make a duplicate.
		Assert.Single (Play.Named ("JunctionChunk(Clone)"), j => j.transform.position == right);

		// The scene is reloaded so the naughty path starts from the same first junction.
		Play.Load ("Test");
		Play.Do ("wait 0.1", "move 0 1 0", "wait 0.1");
		GameObject branches = GameObject.Find ("InitialJunctionChunk").transform.root.gameObject;
		Vector3 back = GameObject.Find ("JunctionChunkNaughty").transform.position;
		Play.Do ("move 0 1 " + back.z, "wait 0.1");
		Assert.Contains ("Player is naughty!!!", Play.Log);
		// The root of the first junction's whole tree must be destroyed once the player walks back
		// through the naughty junction.
		Assert.True (branches == null);
		Assert.Single (Play.Named ("JunctionChunkNaughty"), j => j.transform.position == Vector3.zero);
		Play.NoErrors ();
	}

	[Fact]
	public void NumbersShownAtAJunctionAreSeenAndClearedOnceTheKeysNumberWasAmongThem () {
		// Pass 0 sets the key to 0, which never appears, so every shown number stays marked as
		// seen. Pass 1 sets the key to the last shown number, so the seen marks must clear and the
		// reset line must be logged.
		for (int pass = 0; pass < 2; pass++) {
			Play.Load ("Test");
			Play.Do ("wait 0.1", "move 0 1 0", "wait 0.1");
			GameObject right = Play.Named ("JunctionChunk(Clone)").OrderBy (j => j.transform.position.x).First ();
			junctionData data = right.GetComponent<junctionData> ();
			// The next junction's two halls show left+right-2 numbers. For example, start 100,
			// left 9 and right 7 give 14 numbers, 100 to 113, and pass 1 sets the key to 113.
			int count = data.leftHallLength + data.rightHallLength - 2;
			Play.Get<KeyCard> ("Player").keyNumber = pass == 0 ? 0 : data.startingNumber + count - 1;
			Play.Do ("move " + right.transform.position.x + " 1 0", "wait 0.1");
			Dictionary<int, bool> seen = Play.Get<newHallwayGen> ("Player").seenNumbers;
			Assert.Equal (pass == 0 ? count : 0, seen.Count (kv => kv.Value));
			Assert.Equal (pass == 1, Play.Log.Contains ("Player saw their number! Resetting!"));
			if (pass == 0) Assert.All (Enumerable.Range (data.startingNumber, count), n => Assert.True (seen[n]));
		}
	}

	/// <summary>
	/// Checks two things on the title scene. Placard glyphs must match the text and be centred,
	/// with even spacing. Paintings must take their sprites from Media and stay inside the height,
	/// matte and tilt ranges. The loop then calls StaggerPainting 2000 times and checks how often
	/// it tilts a painting, widens the matte and picks each edge style.
	/// </summary>
	[Fact]
	public void PlacardsAndPaintingsAreLaidOutFromTheirTextAndImage () {
		Play.Load ("Title");
		Play.Do ("wait 0.1");
		foreach (GameObject placard in Play.Named ("Placard")) {
			string text = placard.GetComponent<placardNumbers> ().numString;
			Transform[] glyphs = placard.transform.Find ("Numbers").Cast<Transform> ().ToArray ();
			Assert.Equal (text.Length, glyphs.Length);
			// X offsets that sum to zero mean the row of glyphs is centred on the placard.
			Assert.Equal (0f, glyphs.Sum (g => g.localPosition.x), 4);
			bool comic = glyphs[0].name.StartsWith ("Comic");
			for (int i = 0; i < glyphs.Length; i++) Assert.Equal ((comic ? "ComicGlyph" : "Glyph") + text[i] + "(Clone)", glyphs[i].name);
			// Each glyph sits 0.1 further toward negative x than the one before it, or 0.11 for
			// glyphs whose names start with Comic.
			for (int i = 1; i < glyphs.Length; i++) Assert.Equal (comic ? -0.11f : -0.1f, glyphs[i].localPosition.x - glyphs[i - 1].localPosition.x, 4);
		}
		Sprite[] media = Play.Get<Media> ("Player").paintings;
		foreach (GameObject offset in Play.Named ("Offset").Concat (Play.Named ("Offset0"))) {
			frameMaker frame = offset.GetComponent<frameMaker> ();
			Assert.Contains (frame.image.sprite, media);
			Assert.InRange (offset.transform.position.y, 1.9f, 2.2f);
			Assert.InRange (frame.matteScale, 0.1f, 0.15f);
			float tilt = offset.transform.eulerAngles.z;
			// eulerAngles.z is reported between 0 and 360, so a tilt of -2.5 degrees reads as
			// 357.5; both ends allow a small rounding margin.
			Assert.True (tilt <= 2.501f || tilt >= 357.499f);
			// The top-left corner must sit half the image height plus the matte width above the
			// centre.
			Assert.Equal (frame.imageBounds.size.y / 2 + frame.matteScale, frame.cornerTopLeft.localPosition.y, 4);
			Assert.StartsWith ("Edge", frame.edgeTop.GetComponent<MeshFilter> ().mesh.name);
		}
		frameMaker one = Play.Named ("Offset")[0].GetComponent<frameMaker> ();
		int tilted = 0, wideMattes = 0;
		HashSet<string> styles = new HashSet<string> ();
		for (int i = 0; i < 2000; i++) {
			// Position and rotation are reset on every pass so each StaggerPainting call starts
			// from the same height and a level frame.
			one.transform.position = new Vector3 (0, 2.7f, 0);
			one.transform.eulerAngles = Vector3.zero;
			one.StaggerPainting ();
			if (one.transform.eulerAngles.z != 0) tilted++;
			if (one.matteScale > 0.15f) wideMattes++;
			// Whenever a painting ends up lower than 2.4, its matte must stay at most 0.15; only
			// paintings left at 2.4 or higher may have a wide matte.
			Assert.True (one.transform.position.y >= 2.4f || one.matteScale <= 0.15f);
			styles.Add (one.edgeTop.GetComponent<MeshFilter> ().mesh.name);
		}
		// Out of 2000 calls, 300 to 500 should produce a tilt, which is 15% to 25%.
		Assert.InRange (tilted, 300, 500);
		Assert.InRange (wideMattes, 1, 1999);
		Assert.Equal (4, styles.Count);
	}

	/// <summary>
	/// The eight-character text "&lt;12a-34&gt;" has the unknown letter 'a' at index 3, so the
	/// fourth glyph must be the dash. The base, the trim and their ends must move by amounts that
	/// scale with the placard's spacing field.
	/// </summary>
	[Fact]
	public void APlacardOfMoreThanSixCharactersWidensAndAnUnknownCharacterIsADash () {
		Play.Load ("Title");
		GameObject chunk = (GameObject)Object.Instantiate (Camera.main.GetComponent<TitleHall> ().fabDoorChunk);
		placardNumbers placard = chunk.transform.Find ("DoorWall/Hinge/Door/Placard").GetComponent<placardNumbers> ();
		placard.numString = "<12a-34>";
		// SetNumbers is called directly after numString is changed, because the new text only
		// shows once the glyphs are rebuilt.
		placard.SetNumbers ();
		Transform t = placard.transform;
		Assert.Equal ("GlyphDash(Clone)", t.Find ("Numbers").Cast<Transform> ().ElementAt (3).name);
		Assert.Contains ("Invalid Character!", Play.Log);
		float spacing = placard.spacing;
		Assert.Equal (1f + spacing * 1.752f * 2, t.Find ("BaseMiddle").localScale.x, 4);
		Assert.Equal (1f + spacing * 1.912f * 2, t.Find ("TrimMiddle").localScale.x, 4);
		Assert.Equal (-0.33f + spacing, t.Find ("BaseLeft").localPosition.x, 4);
		Assert.Equal (0.35f - spacing, t.Find ("TrimRight").localPosition.x, 4);
	}

	/// <summary>
	/// A 1 by 1.2 image with a 0.2 matte puts the corners at ±(0.5+0.2, 0.6+0.2) = ±(0.7, 0.8). The
	/// matte is scaled to 1 + 2·0.2 = 1.4 by 1.2 + 0.4 = 1.6. The collider is 0.2 larger again on
	/// each axis. The z scales of the top and left edges, 56 and 64, are in the same 1.4 : 1.6
	/// ratio as the frame.
	/// </summary>
	[Fact]
	public void TheFrameIsSizedFromAKnownImageSize () {
		Play.Load ("Title");
		GameObject chunk = (GameObject)Object.Instantiate (Camera.main.GetComponent<TitleHall> ().fabPaintingChunk);
		frameMaker frame = chunk.transform.Find ("Painting/Offset").GetComponent<frameMaker> ();
		frame.image.sprite = new Sprite ("Known", 1f, 1.2f);
		frame.matteScale = 0.2f;
		frame.UpdatePainting ();
		Play.Near (new Vector3 (0.7f, 0.8f, 0), frame.cornerTopRight.localPosition);
		Play.Near (new Vector3 (-0.7f, -0.8f, 0), frame.cornerBottomLeft.localPosition);
		Play.Near (new Vector3 (1.4f, 1.6f, 0), frame.matte.transform.localScale);
		Play.Near (new Vector3 (1.025f, 1.225f, 0), frame.dark.transform.localScale);
		Play.Near (new Vector3 (1.6f, 1.8f, 0.05f), frame.thisCollider.size);
		Play.Near (new Vector3 (1, 1, 56), frame.edgeTop.localScale);
		Play.Near (new Vector3 (1, 1, 64), frame.edgeLeft.localScale);
	}

	/// <summary>
	/// Listens for about 20 s, 1230 steps of 0.0166 s. The walkman must change to the next clip
	/// when the first one's length has run out, and the four intercoms must follow at the same clip
	/// and time. Every room sound must be heard playing at least once.
	/// </summary>
	[Fact]
	public void TheWalkmanPlaysTracksBackToBackWithEveryIntercomInStepAndRoomsSoundAtRandom () {
		Play.Load ("Test");
		Play.Do ("wait 0.1", "move 0 1 0", "wait 0.1");
		walkman player = Play.Get<walkman> ("Walkman");
		AudioSource music = player.GetComponent<AudioSource> ();
		AudioClip first = music.clip;
		// Subtracting the clip's play position gives the moment the first clip started, even when
		// it began before the first step.
		float startedAt = Time.time - music.time;
		Assert.Same (player.clips[player.currentClip], first);
		Assert.True (music.isPlaying);
		AudioSource[] intercoms = Play.Named ("Intercom").Select (i => i.GetComponent<AudioSource> ()).ToArray ();
		Assert.Equal (4, intercoms.Length);
		Assert.All (intercoms, i => Assert.True (i.clip == first && i.time == music.time && i.volume == 0.5f && i.isPlaying));
		AudioSource[] rooms = Play.Named ("Sounds").Select (s => s.GetComponent<AudioSource> ()).ToArray ();
		Assert.All (rooms, r => Assert.Contains (r.clip, Play.Get<Media> ("Player").sounds));
		HashSet<AudioSource> heard = new HashSet<AudioSource> ();
		float changedAt = 0;
		for (int i = 0; i < 1230; i++) {
			Play.Do ("wait 0.0166");
			heard.UnionWith (rooms.Where (r => r.isPlaying));
			// Checks run once only, on the first frame the clip differs from the first one;
			// changedAt records that moment and later frames skip the checks.
			if (changedAt > 0 || music.clip == first) continue;
			changedAt = Time.time;
			Assert.Same (player.clips[player.currentClip], music.clip);
			Assert.All (intercoms, c => Assert.True (c.clip == music.clip && c.time == music.time));
		}
		// The change time must match the first clip's length to one decimal place.
		Assert.Equal (first.length, changedAt - startedAt, 1);
		Assert.Equal (rooms.Length, heard.Count);
	}

	/// <summary>
	/// Putting the index on the last clip and waiting 10 s must leave both the walkman and the
	/// intercom on clip 0.
	/// </summary>
	[Fact]
	public void TheWalkmanWrapsToTheFirstTrack () {
		Play.Load ("Test");
		Play.Do ("wait 0.1");
		walkman player = Play.Get<walkman> ("Walkman");
		player.currentClip = player.clips.Length - 1;
		Play.Do ("wait 10");
		Assert.Equal (0, player.currentClip);
		Assert.Same (player.clips[0], player.GetComponent<AudioSource> ().clip);
		Assert.Same (player.clips[0], Play.Get<AudioSource> ("Intercom").clip);
	}

	[Fact]
	public void RenderQueuesAndSortingOrdersAreSetAtStart () {
		Play.Load ("Test");
		Material[] materials = Play.Get<SetRenderQueue> ("Canvas").materials;
		// The expected values are compared in the same order as the materials array on
		// SetRenderQueue.
		Assert.Equal (new[] { 3000, 2000, 3001, 3001, 3001 }, materials.Select (m => m.renderQueue));
		Play.Do ("wait 0.1", "move 0 1 0", "wait 0.1");
		// Every renderLayer must have copied its layerOrder into its SpriteRenderer's
		// sortingOrder.
		foreach (renderLayer layer in Object.FindObjectsOfType<renderLayer> ())
			Assert.Equal (layer.layerOrder, layer.GetComponent<SpriteRenderer> ().sortingOrder);
		Assert.Equal (2, Play.Get<renderLayer> ("Image").layerOrder);
	}
}
