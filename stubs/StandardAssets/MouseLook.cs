// Replacement of an outside script the game used and does not hold: turns its object by the mouse,
// Mouse X times sensitivityX about the world's up axis and Mouse Y times sensitivityY about its own
// right axis. A zero sensitivity leaves that axis alone.
using UnityEngine;

public class MouseLook : MonoBehaviour {
	public float sensitivityX = 15f;
	public float sensitivityY = 15f;

	void Update () {
		float yaw = Input.GetAxis ("Mouse X") * sensitivityX;
		float pitch = -Input.GetAxis ("Mouse Y") * sensitivityY;
		transform.rotation = Quaternion.AngleAxis (yaw, Vector3.up) * transform.rotation * Quaternion.AngleAxis (pitch, Vector3.right);
	}
}
