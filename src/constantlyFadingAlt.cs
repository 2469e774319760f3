/*
 * Applies the same fade as constantlyFading to the Text on this object; MakeInvisible hides it at
 * once and MakeVisible restarts the fade from full.
 */
using UnityEngine;
using UnityEngine.UI;

public class constantlyFadingAlt : MonoBehaviour {
	public Text myObject;
	public float myAlpha;
	public float fadeRate = 1.0f;

	void Awake () {
		myObject = GetComponent<Text> ();
	}

	public void MakeInvisible () {
		myAlpha = 0.0f;
	}

	public void MakeVisible () {
		myAlpha = 1.0f;
	}
	// Update is called once per frame
	void Update () {
		if (myAlpha > 0) {
			myAlpha -= fadeRate * Time.deltaTime;
		} else {
			myAlpha = 0.0f;
		}
		// Forces the text to white, overriding any tint set elsewhere.
		myObject.color = new Color (1.0f, 1.0f, 1.0f, myAlpha);
	}
}
