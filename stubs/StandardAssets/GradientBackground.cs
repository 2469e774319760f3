// Replacement of an outside script the game used and does not hold: a camera background that runs
// from bottomColor at the bottom to topColor at the top, drawn on a plane seen by its own camera.
using UnityEngine;

public class GradientBackground : MonoBehaviour {
	public Color topColor = Color.white;
	public Color bottomColor = Color.white;

	Mesh gradient;

	/// <summary>Makes the camera and the plane once, then sets the plane's vertex colours.</summary>
	public void SetCameraGradient () {
		if (gradient == null) {
			GameObject cam = new GameObject ("Gradient Cam");
			cam.AddComponent<Camera> ();
			GameObject plane = new GameObject ("Gradient Plane");
			gradient = new Mesh ();
			gradient.vertices = new Vector3[] { new Vector3 (-1, -1, 1), new Vector3 (1, -1, 1), new Vector3 (-1, 1, 1), new Vector3 (1, 1, 1) };
			plane.AddComponent<MeshFilter> ().mesh = gradient;
			plane.AddComponent<MeshRenderer> ();
		}
		gradient.colors = new Color[] { bottomColor, bottomColor, topColor, topColor };
	}
}
