/*
 * Provides the shared static harness the tests run through. Its static constructor points HOME at
 * a new temp folder that has a Desktop subfolder, clears the XDG data and config variables, sends
 * engine log lines into Log and sets the culture to invariant. Load resets Log and the error count
 * before starting a scene, and Do runs text steps in order. The other helpers find scene objects
 * and components by name and hold the shared assertions.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine is static: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Drives the game through the example host, as a player does, and reads the scene.</summary>
public static class Play {
	public static readonly List<string> Log = new List<string> ();
	/// <summary>
	/// The "N" format gives 32 hex digits with no hyphens, so every run gets its own folder.
	/// </summary>
	public static readonly string Home = Path.Combine (Path.GetTempPath (), "hotel-tests-" + Guid.NewGuid ().ToString ("N"));

	static Play () {
		Directory.CreateDirectory (Path.Combine (Home, "Desktop"));
		Environment.SetEnvironmentVariable ("HOME", Home);
		Environment.SetEnvironmentVariable ("XDG_DATA_HOME", null);
		Environment.SetEnvironmentVariable ("XDG_CONFIG_HOME", null);
		Engine.OnLog = Log.Add;
		// Step strings are built by joining floats to text, such as "move " + x, so the invariant
		// culture keeps a dot as the decimal mark; DefaultThreadCurrentCulture covers threads
		// created later.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
	}

	public static void Load (string scene) {
		Log.Clear ();
		Engine.errorCount = 0;
		Host.Start (scene);
	}

	public static void Do (params string[] steps) {
		// CurrentCulture belongs to each thread, so it is set again here in case a test runs on a
		// thread the static constructor never touched.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		foreach (string step in steps) Host.Step (step);
	}

	public static GameObject[] Named (string name) {
		// FindObjectsOfType returns only active objects, so inactive objects with the name are
		// left out; several tests rely on this.
		return UnityEngine.Object.FindObjectsOfType<GameObject> ().Where (go => go.name == name).ToArray ();
	}

	/// <summary>
	/// GameObject.Find returns one active object with that name; a missing name throws a null
	/// reference here.
	/// </summary>
	public static T Get<T> (string name) where T : class { return GameObject.Find (name).GetComponent<T> (); }

	public static string[] Numbers (GameObject chunk) {
		// A door chunk has two placards, on Door and Door0, and the result is always in that
		// order.
		return new[] { "DoorWall/Hinge/Door/Placard", "DoorWall/Hinge/Door0/Placard" }
			.Select (p => chunk.transform.Find (p).GetComponent<placardNumbers> ().numString).ToArray ();
	}

	/// <summary>
	/// Unity's Vector3 == allows a very small difference, so this is a near match and not an exact
	/// one; the message shows both vectors when it fails.
	/// </summary>
	public static void Near (Vector3 expected, Vector3 actual) { Assert.True (expected == actual, expected + " != " + actual); }

	public static void NoErrors () { Assert.Equal (0, Engine.errorCount); }
}
