/*
 * Pulses a UI Image's white alpha between endAlpha and startAlpha.
 */
using UnityEngine;
using UnityEngine.UI;

public class NeonGlow : MonoBehaviour {

	public float startAlpha;
	public float endAlpha;
	public Color currentColor;

	public float alphaTime;

	float timer;

	void Update () {
		timer += Time.deltaTime;
		// PingPong spans 0 to the difference; adding endAlpha shifts it back.
		float lt = Mathf.PingPong (timer * alphaTime, startAlpha - endAlpha);
		currentColor = new Color (1f, 1f, 1f, lt + endAlpha);
		GetComponent<Image> ().color = currentColor;
	}
}
