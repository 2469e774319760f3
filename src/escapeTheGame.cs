/*
 * Holding Escape darkens the screen with a full-screen texture over timeToExit seconds and loads
 * the Title scene through MenuNav once the screen is fully dark. Releasing Escape lets it lighten
 * at the same rate. darknessValue starts at 1, so the screen opens dark and fades in.
 */
using UnityEngine;

public class escapeTheGame : MonoBehaviour {
	public float timeToExit;
	public Texture darkTex;
	public float darknessValue = 1.0f;
	void OnGUI () {
		if (darknessValue > 0) {
			Color tempColor = new Color (1.0f, 1.0f, 1.0f, darknessValue);
			GUI.color = tempColor;
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), darkTex, ScaleMode.StretchToFill, true, 0f);
		}
	}

	void Update () {
		if (darknessValue < 1 && Input.GetButton ("Escape")) {
			// Darkness changes by 1/timeToExit per second; for example, a timeToExit of 2 gives
			// 0.5 per second.
			darknessValue += ((1.0f / timeToExit) * Time.deltaTime);
		} else if (darknessValue > 0 && !Input.GetButton ("Escape")) {
			darknessValue -= ((1.0f / timeToExit) * Time.deltaTime);
		}

		if (Input.GetButton ("Escape") && darknessValue >= 1.0f) {
			// Fires on every frame that Escape is held at full darkness.
			GetComponent<MenuNav> ().LoadWhatever ("Title");
		}
	}
}
