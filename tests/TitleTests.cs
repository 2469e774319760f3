/*
 * Checks the title, instructions and GIF title scenes: the scrolling hall of alternating painting
 * and door chunks with their door numbers, the neon signs and glow, the credits and main menu
 * switch, and scene changes from menu calls and Interact. Timings are checked by waiting until
 * just before the expected moment and then just after it. Menu actions run as call steps that name
 * the Menu object, a component, a method and any arguments.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TitleTests {
	[Fact]
	public void TitleHallScrollsAlternatingChunksWithConsecutiveNumbersAndRemovesThem () {
		Play.Load ("Title");
		Play.Do ("wait 0.1");
		// Sorted from the nearest chunk to the farthest, the 11 chunks must stand at z 0, -4, …
		// -40, with painting chunks at the even positions.
		GameObject[] chunks = Play.Named ("PaintingChunk(Clone)").Concat (Play.Named ("DoorChunk(Clone)")).OrderByDescending (c => c.transform.position.z).ToArray ();
		Assert.Equal (11, chunks.Length);
		for (int i = 0; i < 11; i++) {
			Assert.Equal (i % 2 == 0 ? "PaintingChunk(Clone)" : "DoorChunk(Clone)", chunks[i].name);
			Assert.Equal (-4f * i, chunks[i].transform.position.z);
		}
		int[] numbers = chunks.Where (c => c.name == "DoorChunk(Clone)").SelectMany (Play.Numbers).Select (int.Parse).ToArray ();
		// Each number must be the one before it plus one, and 1 must follow 1000; this runs across
		// both placards and on from each chunk to the next.
		for (int i = 1; i < numbers.Length; i++) Assert.Equal (numbers[i - 1] >= 1000 ? 1 : numbers[i - 1] + 1, numbers[i]);
		float cameraZ = Camera.main.transform.position.z;
		// In 2 s the camera must move back exactly one chunk length, and a new door chunk must
		// appear at z -44.
		Play.Do ("wait 2");
		Assert.Equal (-4f, Camera.main.transform.position.z - cameraZ, 1);
		Assert.Single (Play.Named ("DoorChunk(Clone)"), c => c.transform.position.z == -44f);
		// By then 29.8 s have passed since the load and the first chunk must still exist; by 30.1
		// s it must be gone.
		Play.Do ("wait 27.7");
		Assert.True (chunks[0] != null);
		Play.Do ("wait 0.3");
		Assert.True (chunks[0] == null);
		Play.NoErrors ();
	}

	[Fact]
	public void DoorNumbersWrapToOneAfterTheHighest () {
		Play.Load ("Title");
		Play.Do ("wait 0.1");
		// Setting the last number to 999 makes the next door chunk show 1000 on Door and 1 on
		// Door0.
		Camera.main.GetComponent<TitleHall> ().lastNumber = 999;
		Play.Do ("wait 2");
		GameObject newest = Play.Named ("DoorChunk(Clone)").OrderBy (c => c.transform.position.z).First ();
		Assert.Equal (new[] { "1000", "1" }, Play.Numbers (newest));
	}

	/// <summary>
	/// After 1.1 s there must be two signs, the first partly transparent with its pivot to the
	/// upper left. The first must be gone by 6.6 s while 11 or 12 are alive. Over 4 s the glow's
	/// alpha must range from about 0.2 to 0.8, and once spawning stops every sign must be gone
	/// within 7 s.
	/// </summary>
	[Fact]
	public void NeonSignsSpawnSlideFadeAndDieWhileTheGlowPulsesAndMusicPlays () {
		Play.Load ("Title");
		Play.Do ("wait 1.1");
		Transform neons = GameObject.Find ("Neons").transform;
		Assert.Equal (2, neons.childCount);
		GameObject first = neons.Cast<Transform> ().First ().gameObject;
		Assert.True (first.GetComponent<RectTransform> ().pivot.y > 0.5f);
		Assert.True (first.GetComponent<RectTransform> ().pivot.x < 0.5f);
		Assert.True (first.GetComponent<Image> ().color.a < 1f);
		Play.Do ("wait 5.5");
		Assert.True (first == null);
		Assert.InRange (neons.childCount, 11, 12);
		Assert.True (Play.Get<AudioSource> ("Music").isPlaying);
		float low = 1, high = 0;
		for (int i = 0; i < 200; i++) {
			Play.Do ("wait 0.02");
			float a = Play.Get<Image> ("Glow").color.a;
			low = System.Math.Min (low, a);
			high = System.Math.Max (high, a);
		}
		Assert.InRange (low, 0.2f, 0.25f);
		Assert.InRange (high, 0.75f, 0.8f);
		Play.Get<NeonGenerator> ("Neon").StopRepeating ();
		Play.Do ("wait 7");
		Assert.Equal (0, neons.childCount);
	}

	[Fact]
	public void CreditsMoveTheNeonAwayAndMainPutsItBack () {
		Play.Load ("Title");
		Play.Do ("wait 0.1", "call Menu TitleJunk ShowCreditsStuff");
		Assert.Null (GameObject.Find ("PlayButton"));
		Assert.NotNull (GameObject.Find ("CreditsText"));
		// Showing the credits moves the Neon object to x -2000; the main menu brings it back to
		// (0, 300, 0).
		Assert.Equal (new Vector3 (-2000, 0, 0), GameObject.Find ("Neon").transform.position);
		Play.Do ("call Menu TitleJunk ShowMainStuff");
		Assert.NotNull (GameObject.Find ("PlayButton"));
		Assert.Null (GameObject.Find ("CreditsText"));
		Assert.Equal (new Vector3 (0, 300, 0), GameObject.Find ("Neon").transform.position);
	}

	[Fact]
	public void PlayFadesThenLoadsTheNextSceneAndQuitQuitsLater () {
		Play.Load ("Title");
		// At 0.9 s after the call the screen must be mostly dark while the scene is still Title,
		// and the switch must follow within the next 0.2 s; the quit request below keeps the same
		// timing.
		Play.Do ("wait 1.5", "call Menu MenuNav LoadWhatever Instructions", "wait 0.9");
		Assert.True (Camera.main.GetComponent<niceFade> ().darknessValue > 0.8f);
		Assert.Equal ("Title", Engine.sceneName);
		Play.Do ("wait 0.2");
		Assert.Equal ("Instructions", Engine.sceneName);
		Play.Load ("Title");
		Play.Do ("call Menu MenuNav QuitGame", "wait 0.9");
		Assert.False (Engine.quitRequested);
		Play.Do ("wait 0.2");
		Assert.True (Engine.quitRequested);
		Assert.Contains ("Quitting the Game!", Play.Log);
	}

	[Fact]
	public void InteractOnTheInstructionsLoadsTheHotel () {
		Play.Load ("Instructions");
		// Pressing Interact half a second into the instructions must load the hotel scene Test
		// within 1.1 s.
		Play.Do ("wait 0.5", "press Interact", "wait 1.1");
		Assert.Equal ("Test", Engine.sceneName);
		Play.NoErrors ();
	}

	[Fact]
	public void GifTitleHallShowsOneNumberOnEveryDoor () {
		Play.Load ("TitleGIF");
		Play.Do ("wait 0.1");
		GameObject[] doors = Play.Named ("DoorChunk(Clone)");
		// The GIF scene builds 17 chunks, and every door placard reads the same number.
		Assert.Equal (17, doors.Length + Play.Named ("PaintingChunk(Clone)").Length);
		Assert.All (doors.SelectMany (Play.Numbers), n => Assert.Equal ("237", n));
		// The first door chunk must still exist at 39.9 s and be gone by 40.1 s.
		Play.Do ("wait 39.8");
		Assert.True (doors[0] != null);
		Play.Do ("wait 0.2");
		Assert.True (doors[0] == null);
	}
}
