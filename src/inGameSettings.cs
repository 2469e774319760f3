/*
 * Steps mouse sensitivity with the PlusMinus axis. Each press moves the MouseLook X sensitivity on
 * this object and the Y sensitivity on the main camera by 2, moves the slider by the same amount
 * and makes it fade in again. Start first copies the current X sensitivity into the slider so that
 * the two stay aligned.
 */
using UnityEngine;
using UnityEngine.UI;

public class inGameSettings : MonoBehaviour {

	public GameObject slider;
	/// <summary>
	/// A latch so that a held key counts only once; it is cleared only when the axis reads exactly
	/// 0.
	/// </summary>
	bool oneFrame;

	void Start () {
		slider.GetComponent<Slider>().value = GetComponent<MouseLook>().sensitivityX;
	}

	void Update () {
		if (!oneFrame && Input.GetAxisRaw("PlusMinus") > 0) {
			oneFrame = true;
			Debug.Log ("Boosting Sensitivity!");
			// Only X is checked; from an even start X stays within 2 to 18, and Y moves by the
			// same steps.
			if (GetComponent<MouseLook> ().sensitivityX < 18.0f) {
				GetComponent<MouseLook> ().sensitivityX += 2.0f;
				Camera.main.GetComponent<MouseLook> ().sensitivityY += 2.0f;
				slider.GetComponent<Slider> ().value += 2.0f;
				slider.GetComponent<constantlyFading> ().MakeVisible ();
			}
		}
		if (!oneFrame && Input.GetAxisRaw("PlusMinus") < 0) {
			oneFrame = true;
			Debug.Log ("Lowering Sensitivity!");
			if (GetComponent<MouseLook> ().sensitivityX > 2.0f) {
				GetComponent<MouseLook> ().sensitivityX -= 2.0f;
				Camera.main.GetComponent<MouseLook> ().sensitivityY -= 2.0f;
				slider.GetComponent<Slider> ().value -= 2.0f;
				slider.GetComponent<constantlyFading> ().MakeVisible ();
			}
		}

		if (Input.GetAxisRaw ("PlusMinus") == 0) {
			oneFrame = false;
		}

	}
}
