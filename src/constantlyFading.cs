/*
 * Fades a UI slider's fill, background and handle together: MakeVisible sets alpha to 1, and
 * Update lowers it by fadeRate per second down to zero while repainting all three images white at
 * that alpha every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class constantlyFading : MonoBehaviour {
	public Slider mySlider;
	Image myFill;
	Image myBackground;
	Image myHandle;
	public float myAlpha;
	public float fadeRate = 1.0f;

	void Awake () {
		mySlider = GetComponent<Slider> ();
		// These paths match the child names of a default Unity slider; a renamed child makes the
		// lookup fail.
		myFill = mySlider.transform.Find("Fill Area/Fill").GetComponent<Image>();
		myBackground = mySlider.transform.Find("Background").GetComponent<Image>();
		myHandle = mySlider.transform.Find("Handle Slide Area/Handle").GetComponent<Image>();
	}

	public void MakeVisible () {
		myAlpha = 1.0f;
	}

	// Update is called once per frame
	void Update () {
		if (myAlpha > 0) {
			// At fadeRate 1 a full fade takes one second; alpha can land slightly below zero for
			// one frame before it is clamped on the next.
			myAlpha -= fadeRate * Time.deltaTime;
		} else {
			myAlpha = 0.0f;
		}
		myFill.color = new Color (1.0f, 1.0f, 1.0f, myAlpha);
		myBackground.color = new Color (1.0f, 1.0f, 1.0f, myAlpha);
		myHandle.color = new Color (1.0f, 1.0f, 1.0f, myAlpha);
	}
}
