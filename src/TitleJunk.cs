/*
 * Switches the title screen between its main and credits views by enabling one set of objects and
 * disabling the other. For credits the neon object is parked far off at x = -2000, and it is
 * returned for the main view. ShowCreditsStuff stores the position that ShowMainStuff restores, so
 * it has to run first: until then neonPos is the zero vector, and two ShowCreditsStuff calls in a
 * row store the parked position.
 */
using UnityEngine;

public class TitleJunk : MonoBehaviour {

	public GameObject[] mainStuff;
	public GameObject[] creditsStuff;
	public GameObject neon;
	Vector3 neonPos;

	public void ShowMainStuff () {
		foreach (GameObject junk in mainStuff) {
			junk.SetActive(true);
		}
		foreach (GameObject junk in creditsStuff) {
			junk.SetActive(false);
		}
		neon.transform.position = neonPos;
	}

	public void ShowCreditsStuff () {
		foreach (GameObject junk in mainStuff) {
			junk.SetActive(false);
		}
		foreach (GameObject junk in creditsStuff) {
			junk.SetActive(true);
		}
		neonPos = neon.transform.position;
		neon.transform.position = new Vector3(-2000.0f,0.0f,0.0f);
	}
}
