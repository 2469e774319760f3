using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class CompControl : MonoBehaviour {

	public int currentScreen;
	public GameObject[] screen0;
	public GameObject[] screen1;
	public GameObject[] screen2;
	public GameObject[] screen3;
	public GameObject[] screen4;
	public GameObject[] screen5;
	public GameObject[] screen6;

	/// <summary>
	/// The list order gives each screen its index, and currentScreen counts in that order.
	/// </summary>
	List<GameObject[]> screens = new List<GameObject[]>();

	// Use this for initialization
	void Start () {
		screens.Add (screen0);
		screens.Add (screen1);
		screens.Add (screen2);
		screens.Add (screen3);
		screens.Add (screen4);
		screens.Add (screen5);
		screens.Add (screen6);

		//SECRET MESSAGE?
		if (!PlayerPrefs.HasKey ("secret")) {
			PlayerPrefs.SetInt ("secret", 0);
		}
		string textForCredits;
		int secret = PlayerPrefs.GetInt ("secret");

		// The saved counter picks this run's message. Any value outside 0–4 shows the error text.
		switch (secret) {
		case 4:
			textForCredits = "<b>Secret #5</b>\nThis is the last secret! Thanks for playing so many times!"; //this is the last secret - it's a fun message;
			break;
		case 3:
			textForCredits = "<b>Secret #4</b>\nEvery placard has a 1/1000 chance of being... different."; //this secret talks about the placard chances
			break;
		case 2:
			textForCredits = "<b>Secret #3</b>\nTry being quiet and patient outside of a door."; //doorknocking sounds, remember?
			break;
		case 1:
			textForCredits = "<b>Secret #2</b>\nSome paintings are crooked, but you can fix them."; //fixing paintings is possible
			break;
		case 0:
			textForCredits = "<b>Secret #1</b>\nThis room was generated just for you! No one else will ever be in the exact same room!"; //this is the first secret - it's the most integral!
			break;
		default:
			textForCredits = "<b>ERROR</b>";
			break;
		}

		// The first object of screen5 must carry a Text component.
		screen5[0].GetComponent<Text>().text = textForCredits; //writing the secret part

		// The counter advances once per Start and wraps from 4 back to 0, so each load shows the
		// next secret.
		if (secret >= 4) {
			PlayerPrefs.SetInt ("secret", 0);
		} else {
			secret += 1;
			PlayerPrefs.SetInt ("secret", secret);
		}
	}

	public void NextScreen() {
		// Wraps around: with seven screens, the step after 6 is 0.
		if (currentScreen >= screens.Count - 1) {
			currentScreen = 0;
		} else {
			currentScreen += 1;
		}

		// Every object of the current screen is switched on and every other screen's objects off,
		// so only one screen shows after each call.
		for (int i = 0; i < screens.Count; i++) {
			if (i == currentScreen) {
				foreach (GameObject temp in screens[i]) {
					temp.SetActive (true);
				}
			} else {
				foreach (GameObject temp in screens[i]) {
					temp.SetActive (false);
				}
			}
		}
	}
}
