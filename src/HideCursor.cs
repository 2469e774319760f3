using UnityEngine;

public class HideCursor : MonoBehaviour {

	public bool hideIt = true;

	// Update is called once per frame
	void Update () {
	if (hideIt) {
			Screen.showCursor = false;
			Screen.lockCursor = true;
		} else {
			Screen.showCursor = true;
			Screen.lockCursor = false;
		}
	}
}
