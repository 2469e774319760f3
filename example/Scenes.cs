// The host's scenes: builds, from placeholder art, the objects and prefabs that Unity would load for
// each scene the game names, under the names its scripts look them up by. Chunks are 4 units long.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {
	static Sprite[] paintings;
	static AudioClip[] knocks, roomSounds, songs, chirps;
	static AudioClip creak, music, shutter;
	static Texture darkTex;
	static Texture[] floorTexes;
	static Mesh[] edges, corners;
	static Material[] frameMats;
	static Material paintingMat, floorMat, ceilingMat, wallMat, rugMat, aesFloorMat;
	static GameObject[] glyphs, comicGlyphs;
	static GameObject paintingChunk, doorChunk, emptyChunk, junctionChunk, junctionChunkAlt, neonSign, computer;
	static GameObject palm, cone, cube, sphere, column, aesFloor, skyBox, skyBoxThin;
	static GameObject oldFloor, oldJunctionFloor, oldDoorWall, oldEmptyWall, oldLight, oldPainting;

	public static void RegisterAll () {
		Engine.Register ("Title", Title);
		Engine.Register ("Instructions", Instructions);
		Engine.Register ("Test", Test);
		Engine.Register ("Victory", Victory);
		Engine.Register ("TitleGIF", TitleGIF);
		Engine.Register ("OldHalls", OldHalls);
	}

	static GameObject Make (string name, GameObject parent, float x = 0, float y = 0, float z = 0, float yaw = 0) {
		GameObject go = new GameObject (name);
		if (parent != null) go.transform.SetParent (parent.transform, false);
		go.transform.localPosition = new Vector3 (x, y, z);
		go.transform.localRotation = Quaternion.Euler (0, yaw, 0);
		return go;
	}

	static GameObject Shape (string name, GameObject parent, Material material, float x = 0, float y = 0, float z = 0) {
		GameObject go = Make (name, parent, x, y, z);
		go.AddComponent<MeshFilter> ().mesh = new Mesh { name = name };
		go.AddComponent<MeshRenderer> ().material = material;
		return go;
	}

	static GameObject Asset (GameObject go) {
		Engine.MarkAsset (go);
		return go;
	}

	static T[] Many<T> (int count, System.Func<int, T> make) {
		T[] all = new T[count];
		for (int i = 0; i < count; i++) all[i] = make (i);
		return all;
	}

	/// <summary>The placeholder art and the prefabs, made once and kept across loads.</summary>
	static void Art () {
		if (paintings != null) return;
		paintings = new[] { new Sprite ("Painting0", 1f, 1.2f), new Sprite ("Painting1", 0.8f, 0.6f), new Sprite ("Painting2", 1.4f, 1f), new Sprite ("Painting3", 0.6f, 0.9f) };
		knocks = Many (3, i => new AudioClip ("Knock" + i, 0.5f));
		roomSounds = Many (2, i => new AudioClip ("Room" + i, 3f + i));
		songs = Many (3, i => new AudioClip ("Song" + i, 6f + 2 * i));
		chirps = Many (3, i => new AudioClip ("Chirp" + i, 0.3f));
		creak = new AudioClip ("Creak", 1f);
		music = new AudioClip ("Music", 120f);
		shutter = new AudioClip ("Shutter", 0.5f);
		darkTex = new Texture { name = "Dark" };
		floorTexes = Many (3, i => new Texture { name = "Floor" + i });
		edges = Many (4, i => new Mesh { name = "Edge" + i });
		corners = Many (4, i => new Mesh { name = "Corner" + i });
		frameMats = Many (4, i => new Material { name = "Frame" + i });
		paintingMat = new Material { name = "Painting" };
		floorMat = new Material { name = "Floor" };
		ceilingMat = new Material { name = "Ceiling" };
		wallMat = new Material { name = "Wall" };
		rugMat = new Material { name = "Rug" };
		aesFloorMat = new Material { name = "AesFloor" };
		string[] names = { "ArrowL", "ArrowR", "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "Dash" };
		glyphs = Many (13, i => Asset (Shape ("Glyph" + names[i], null, wallMat)));
		comicGlyphs = Many (13, i => Asset (Shape ("ComicGlyph" + names[i], null, wallMat)));

		paintingChunk = Asset (Make ("PaintingChunk", null));
		Shape ("Floor", paintingChunk, floorMat);
		GameObject hang = Make ("Painting", paintingChunk);
		Painting ("Offset", hang, -1.95f, 2.2f, 90);
		Painting ("Offset0", hang, 1.95f, 2.2f, -90);

		doorChunk = Asset (Make ("DoorChunk", null));
		Shape ("Floor", doorChunk, floorMat);
		GameObject hinge = Make ("Hinge", Make ("DoorWall", doorChunk));
		Door ("Door", hinge, -1.95f, 90);
		Door ("Door0", hinge, 1.95f, -90);

		emptyChunk = Asset (Make ("EmptyChunk", null));
		Shape ("Floor", emptyChunk, floorMat);
		junctionChunk = Asset (Junction ("JunctionChunk"));
		junctionChunkAlt = Asset (Junction ("JunctionChunkAlt"));

		neonSign = Asset (Make ("NeonSign", null));
		neonSign.AddComponent<Image> ();
		neonSign.AddComponent<RectTransform> ();
		NeonMove move = neonSign.AddComponent<NeonMove> ();
		move.endCol = new Color (1f, 0.2f, 0.8f, 0f);
		move.moveSpeed = 1f;
		move.moveDistance = 0.01f;

		computer = Asset (Make ("Computer", null));
		CompControl comp = computer.AddComponent<CompControl> ();
		GameObject[][] screens = Many (7, i => new[] { Make ("Screen" + i, computer, 0, 1.5f, 0) });
		screens[5][0].AddComponent<Text> ();
		for (int i = 1; i < 7; i++) screens[i][0].SetActive (false);
		comp.screen0 = screens[0]; comp.screen1 = screens[1]; comp.screen2 = screens[2]; comp.screen3 = screens[3];
		comp.screen4 = screens[4]; comp.screen5 = screens[5]; comp.screen6 = screens[6];
		computer.AddComponent<MacSound> ().mySounds = chirps;
		Make ("Sound", computer).AddComponent<AudioSource> ();
		GameObject monitor = Shape ("Monitor", Make ("Body", computer), wallMat, 0, 1.5f, 0);
		monitor.tag = "Comp";
		monitor.AddComponent<BoxCollider> ().size = new Vector3 (1f, 0.8f, 0.6f);

		palm = Asset (Shape ("Palm", null, wallMat));
		cone = Asset (Shape ("Cone", null, wallMat));
		cube = Asset (Shape ("Cube", null, wallMat));
		sphere = Asset (Shape ("Sphere", null, wallMat));
		column = Asset (Shape ("Column", null, wallMat));
		aesFloor = Asset (Shape ("AesFloor", null, aesFloorMat));
		Shape ("Rug", aesFloor, rugMat);
		skyBox = Asset (Shape ("SkyBox", null, wallMat));
		Shape ("Ceiling", skyBox, ceilingMat, 0, 4, 0);
		skyBoxThin = Asset (Shape ("SkyBoxThin", null, wallMat));

		oldFloor = Asset (Shape ("Floor", null, floorMat));
		oldJunctionFloor = Asset (Shape ("JunctionFloor", null, floorMat));
		oldJunctionFloor.tag = "Junction";
		Trigger (oldJunctionFloor);
		oldDoorWall = Asset (Shape ("DoorWall", null, wallMat, -2, 0, 0));
		oldEmptyWall = Asset (Shape ("EmptyWall", null, wallMat, -2, 0, 0));
		oldLight = Asset (Make ("CeilingLight", null, 0, 3.5f, 0));
		oldLight.AddComponent<Light> ();
		oldPainting = Asset (Make ("Painting", null));
		Painting ("Offset", oldPainting, -1.95f, 2.6f, 90);
	}

	static void Trigger (GameObject go) {
		BoxCollider trigger = go.AddComponent<BoxCollider> ();
		trigger.isTrigger = true;
		trigger.center = new Vector3 (0, 1.5f, 0);
		trigger.size = new Vector3 (2, 3, 2);
	}

	/// <summary>A framed painting hung on a wall: frame pieces, image, matte, dark backing.</summary>
	static void Painting (string name, GameObject parent, float x, float y, float yaw) {
		GameObject offset = Make (name, parent, x, y, 0, yaw);
		offset.tag = "Painting";
		offset.AddComponent<BoxCollider> ();
		offset.AddComponent<AudioSource> ().clip = creak;
		frameMaker frame = offset.AddComponent<frameMaker> ();
		frame.fabEdge0 = edges[0]; frame.fabEdge1 = edges[1]; frame.fabEdge2 = edges[2]; frame.fabEdge3 = edges[3];
		frame.fabCorner0 = corners[0]; frame.fabCorner1 = corners[1]; frame.fabCorner2 = corners[2]; frame.fabCorner3 = corners[3];
		frame.frameMat0 = frameMats[0]; frame.frameMat1 = frameMats[1]; frame.frameMat2 = frameMats[2]; frame.frameMat3 = frameMats[3];
		offset.AddComponent<paintingChooser> ();
		foreach (string part in new[] { "CornerTopLeft", "CornerTopRight", "CornerBottomLeft", "CornerBottomRight", "EdgeTop", "EdgeBottom", "EdgeLeft", "EdgeRight" })
			Shape (part, offset, frameMats[0]);
		string[] layers = { "Matte", "Dark", "Image" };
		for (int i = 0; i < 3; i++) {
			GameObject layer = Make (layers[i], offset);
			SpriteRenderer sprite = layer.AddComponent<SpriteRenderer> ();
			sprite.material = paintingMat;
			if (i < 2) sprite.sprite = new Sprite (layers[i], 1f, 1f);
			layer.AddComponent<renderLayer> ().layerOrder = i;
		}
	}

	static void Door (string name, GameObject parent, float x, float yaw) {
		GameObject door = Shape (name, parent, wallMat, x, 0, 0);
		door.transform.localRotation = Quaternion.Euler (0, yaw, 0);
		door.tag = "Door";
		BoxCollider box = door.AddComponent<BoxCollider> ();
		box.center = new Vector3 (0, 1.1f, 0);
		box.size = new Vector3 (1f, 2.2f, 0.1f);
		Placard ("Placard", door, 0, 2.4f, 0.06f);
		Make ("Knocker", door).AddComponent<AudioSource> ();
		GameObject sounds = Make ("Sounds", door);
		sounds.AddComponent<AudioSource> ();
		sounds.AddComponent<soundControl> ();
	}

	static GameObject Placard (string name, GameObject parent, float x, float y, float z) {
		GameObject placard = Make (name, parent, x, y, z);
		placardNumbers numbers = placard.AddComponent<placardNumbers> ();
		numbers.spacing = 0.1f;
		string[] fonts = { "fabArrowL", "fabArrowR", "fabZero", "fabOne", "fabTwo", "fabThree", "fabFour", "fabFive", "fabSix", "fabSeven", "fabEight", "fabNine", "fabDash" };
		for (int i = 0; i < 13; i++) {
			typeof (placardNumbers).GetField (fonts[i]).SetValue (numbers, glyphs[i]);
			typeof (placardNumbers).GetField (fonts[i].Replace ("fab", "fabComic")).SetValue (numbers, comicGlyphs[i]);
		}
		Make ("Numbers", placard);
		Shape ("BaseLeft", placard, wallMat, -0.33f);
		Shape ("BaseRight", placard, wallMat, 0.33f);
		Shape ("BaseMiddle", placard, wallMat);
		Shape ("TrimLeft", placard, frameMats[0], -0.35f);
		Shape ("TrimRight", placard, frameMats[0], 0.35f);
		Shape ("TrimMiddle", placard, frameMats[0]);
		return placard;
	}

	/// <summary>A junction: the trigger, its two placards over the halls, temp walls, floors and lights, an intercom.</summary>
	static GameObject Junction (string name) {
		GameObject junction = Make (name, null);
		junction.tag = "Junction";
		Trigger (junction);
		junction.AddComponent<junctionData> ();
		Shape ("Floor", junction, floorMat);
		Placard ("TopPlacard", junction, 0, 2.8f, -1.9f);
		Placard ("BottomPlacard", junction, 0, 2.5f, -1.9f);
		Shape ("TempWall1", junction, wallMat, -2, 0, 0);
		Shape ("TempWall2", junction, wallMat, 2, 0, 0);
		Shape ("TempFloor1", junction, floorMat, 0, 0, 4);
		Shape ("TempFloor2", junction, floorMat, 0, 0, 8);
		Make ("TempLight1", junction, 0, 3.5f, 4).AddComponent<Light> ();
		Make ("TempLight2", junction, 0, 3.5f, 8).AddComponent<Light> ();
		GameObject intercom = Make ("Intercom", junction, 0, 3.5f, 0);
		intercom.AddComponent<AudioSource> ();
		intercom.AddComponent<intercomControl> ();
		return junction;
	}

	static GameObject Camera (GameObject parent, float y, float yaw) {
		GameObject cam = Make ("Main Camera", parent, 0, y, 0, yaw);
		cam.tag = "MainCamera";
		cam.AddComponent<UnityEngine.Camera> ();
		niceFade fade = cam.AddComponent<niceFade> ();
		fade.timeToExit = 1f;
		fade.darkTex = darkTex;
		return cam;
	}

	static MenuNav Menu (GameObject on, GameObject graphicsParent) {
		MenuNav nav = on.AddComponent<MenuNav> ();
		nav.timeToQuit = 1f;
		nav.loadGraphic = Make ("LoadGraphic", graphicsParent);
		nav.loadGraphic2 = Make ("LoadGraphic2", graphicsParent);
		nav.loadGraphic.AddComponent<Image> ();
		nav.loadGraphic2.AddComponent<Text> ().text = "Loading...";
		nav.loadGraphic.SetActive (false);
		nav.loadGraphic2.SetActive (false);
		return nav;
	}

	static GameObject Player (float x, float y, float z, float yaw) {
		GameObject player = Make ("Player", null, x, y, z, yaw);
		player.tag = "Player";
		player.AddComponent<BoxCollider> ().size = new Vector3 (0.6f, 1.8f, 0.6f);
		Media media = player.AddComponent<Media> ();
		media.paintings = paintings;
		media.sounds = roomSounds;
		return player;
	}

	static void Title () {
		Art ();
		GameObject cam = Camera (null, 1.6f, 180);
		TitleHall hall = cam.AddComponent<TitleHall> ();
		hall.fabPaintingChunk = paintingChunk;
		hall.fabDoorChunk = doorChunk;
		hall.moveSpeed = 2f;
		GameObject menu = Make ("Menu", null);
		MenuNav nav = Menu (menu, menu);
		TitleJunk junk = menu.AddComponent<TitleJunk> ();
		junk.mainStuff = new[] { Make ("PlayButton", menu), Make ("CreditsButton", menu), Make ("QuitButton", menu) };
		junk.creditsStuff = new[] { Make ("CreditsText", menu), Make ("BackButton", menu) };
		junk.creditsStuff[0].AddComponent<Text> ().text = "Credits";
		foreach (GameObject credits in junk.creditsStuff) credits.SetActive (false);
		menu.AddComponent<HideCursor> ().hideIt = false;
		GameObject neon = Make ("Neon", null, 0, 300, 0);
		junk.neon = neon;
		NeonGenerator generator = neon.AddComponent<NeonGenerator> ();
		generator.fabNeon = neonSign;
		generator.myRate = 0.5f;
		Make ("Neons", neon);
		GameObject glow = Make ("Glow", neon);
		glow.AddComponent<Image> ();
		NeonGlow pulse = glow.AddComponent<NeonGlow> ();
		pulse.startAlpha = 0.8f;
		pulse.endAlpha = 0.2f;
		pulse.alphaTime = 0.5f;
		GameObject speaker = Make ("Music", null);
		speaker.AddComponent<AudioSource> ().clip = music;
		speaker.AddComponent<PlayOnStart> ();
		Player (0, -10, 0, 0);
	}

	static void Instructions () {
		Art ();
		GameObject dummy = Make ("InstructionDummy", null);
		Menu (dummy, dummy);
		dummy.AddComponent<InstructionDummy> ();
		Camera (null, 1.6f, 0);
	}

	static void Test () {
		Art ();
		GameObject player = Player (0, 1, 6, 180);
		GameObject cam = Camera (player, 0.6f, 0);
		Light flash = cam.AddComponent<Light> ();
		flash.intensity = 0;
		AudioSource bulb = cam.AddComponent<AudioSource> ();
		bulb.clip = shutter;
		MouseLook look = cam.AddComponent<MouseLook> ();
		look.sensitivityX = 0;
		look.sensitivityY = 10;
		GameObject walkmanObject = Make ("Walkman", player);
		walkmanObject.AddComponent<AudioSource> ();
		walkman player_walkman = walkmanObject.AddComponent<walkman> ();
		player_walkman.clips = songs;
		player_walkman.volume = 0.5f;

		GameObject key = Make ("Key", null, 0.3f, 0.6f, 5.5f);
		HeldItem held = key.AddComponent<HeldItem> ();
		held.catchUpTime = 10f;
		held.offset = new Vector3 (0.3f, 0.2f, -0.5f);
		GameObject keyPlacard = Placard ("Placard", key, 0, 0, 0);

		GameObject canvas = Make ("Canvas", null);
		GameObject slider = Make ("Slider", canvas);
		slider.AddComponent<Slider> ();
		slider.AddComponent<constantlyFading> ();
		Make ("Fill", Make ("Fill Area", slider)).AddComponent<Image> ();
		Make ("Background", slider).AddComponent<Image> ();
		Make ("Handle", Make ("Handle Slide Area", slider)).AddComponent<Image> ();
		GameObject shotText = Make ("ScreenshotText", canvas);
		shotText.AddComponent<Text> ();
		shotText.AddComponent<constantlyFadingAlt> ();
		SetRenderQueue queues = canvas.AddComponent<SetRenderQueue> ();
		queues.materials = new[] { paintingMat, frameMats[0], frameMats[1], frameMats[2], frameMats[3] };
		typeof (SetRenderQueue).GetField ("m_queues", BindingFlags.NonPublic | BindingFlags.Instance).SetValue (queues, new[] { 3000, 9001, 3001, 3001, 3001 });

		GameObject initial = Junction ("InitialJunctionChunk");
		newHallwayGen gen = player.AddComponent<newHallwayGen> ();
		gen.fabDoorChunk = doorChunk;
		gen.fabPaintingChunk = paintingChunk;
		gen.fabEmptyChunk = emptyChunk;
		gen.fabJunctionChunk = junctionChunk;
		gen.fabJunctionChunkAlt = junctionChunkAlt;
		gen.initialJunctionChunk = initial;
		gen.allJunctions = new List<GameObject> ();
		player.AddComponent<KeyCard> ().placardObject = keyPlacard;
		Interactor interactor = player.AddComponent<Interactor> ();
		interactor.doorKnocks = knocks;
		interactor.fabInitialJunct = junctionChunk;
		Menu (player, canvas);
		escapeTheGame escape = player.AddComponent<escapeTheGame> ();
		escape.timeToExit = 1f;
		escape.darkTex = darkTex;
		Screenshotter shots = player.AddComponent<Screenshotter> ();
		shots.flashBulb = flash;
		shots.bulbSound = bulb;
		shots.bulbTime = 0.5f;
		shots.screenshotText = shotText;
		player.AddComponent<inGameSettings> ().slider = slider;
		look = player.AddComponent<MouseLook> ();
		look.sensitivityX = 10;
		look.sensitivityY = 0;
		player.AddComponent<HideCursor> ();
	}

	static void Victory () {
		Art ();
		GameObject player = Player (0, 1, -8, 180);
		GameObject cam = Camera (player, 0.6f, 0);
		cam.AddComponent<GradientBackground> ();
		player.AddComponent<Interactor> ().doorKnocks = knocks;
		Menu (player, player);
		escapeTheGame escape = player.AddComponent<escapeTheGame> ();
		escape.timeToExit = 1f;
		escape.darkTex = darkTex;
		GameObject room = Make ("BonusRoom", null);
		TempBonusRoomMaker maker = room.AddComponent<TempBonusRoomMaker> ();
		maker.fabPalm = palm; maker.fabCone = cone; maker.fabCube = cube; maker.fabSphere = sphere; maker.fabColumn = column;
		maker.fabComp = computer; maker.fabAesFloor = aesFloor; maker.fabSkyBox = skyBox; maker.fabSkyBoxThin = skyBoxThin;
		maker.aesFloorMat = aesFloorMat;
		maker.aesFloorTexes = floorTexes;
		AestheticMaker looks = room.AddComponent<AestheticMaker> ();
		looks.myMaterial = floorMat;
		looks.myMaterial2 = ceilingMat;
		looks.myMaterial3 = wallMat;
		looks.myMaterial4 = rugMat;
		looks.playerCamera = cam;
	}

	static void TitleGIF () {
		Art ();
		TitleHallGIF hall = Camera (null, 1.6f, 180).AddComponent<TitleHallGIF> ();
		hall.fabPaintingChunk = paintingChunk;
		hall.fabDoorChunk = doorChunk;
		hall.moveSpeed = 2f;
		hall.lastNumber = 237;
		Player (0, -10, 0, 0);
	}

	static void OldHalls () {
		Art ();
		GameObject player = Player (0, 1, 0, 180);
		Camera (player, 0.6f, 0);
		HallGeneration gen = player.AddComponent<HallGeneration> ();
		gen.floorFab = oldFloor;
		gen.junctionFloorFab = oldJunctionFloor;
		gen.replacementFloorFab = oldFloor;
		gen.doorWallFab = oldDoorWall;
		gen.emptyWallFab = oldEmptyWall;
		gen.ceilingLightFab = oldLight;
		gen.paintingFab = oldPainting;
		gen.paintings = paintings;
		gen.allJunctions = new List<GameObject> ();
	}
}
