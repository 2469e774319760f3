using UnityEngine;

public class AestheticMaker : MonoBehaviour {

	public Color myColor; //color used to generate all on-screen items

	public Material myMaterial;
	public Material myMaterial2;
	public Material myMaterial3;
	public Material myMaterial4;
	public GameObject playerCamera;

	public float gradStength = 0.3f;
	public float objectDarker = 0.15f;//how much darker our objects should be

	void Awake() {
	}

	/// <summary>
	/// Picks a random hue with saturation 0.75–1 and full brightness, then derives every other
	/// colour from it, so one call restyles the sky, floor, ceiling, walls and rugs together.
	/// </summary>
	public void SetAesthetics() {
		HSBColor tempCol = new HSBColor (); //invoke a new color

		tempCol.h = Random.Range (0f, 1f); //set our original color as a random color
		tempCol.s = Random.Range (0.75f, 1f); //keep the color as vibrant as possible
		tempCol.b = 1; //100% brightness no matter what

		myColor = tempCol.ToColor(); //actually save this originalColor as a true color that we can use

		HSBColor grad = new HSBColor (myColor); //create a gradient color based around our main color
		// With the default 0.3, a saturation of 0.9 drops to 0.6. This paler colour is used for
		// both the sky bottom and the rugs.
		grad.s -= gradStength; //make the colors shift slightly

		playerCamera.GetComponent<GradientBackground> ().topColor = myColor; //change the top of the gradient camera to the main color
		playerCamera.GetComponent<GradientBackground> ().bottomColor = grad.ToColor (); //change the bottom of the gradient camera to the new color
		playerCamera.GetComponent<GradientBackground> ().SetCameraGradient (); //call the function that sets the stuff to those things
	
		HSBColor newerCol = new HSBColor (myColor); //make a new color for the two other materials, which use mostly normal color
		// Brightness steps down by objectDarker each time: 1 becomes 0.85 for the floor and
		// ceiling, then 0.7 for the walls.
		newerCol.b -= objectDarker; //but darken it a bit to not be overwhelming

		//make our floor and ceiling a new color too
		myMaterial.color = newerCol.ToColor ();
		myMaterial2.color = newerCol.ToColor ();

		//make a third color!
		HSBColor newestCol = new HSBColor (newerCol.ToColor ()); //make a new color
		newestCol.b -= objectDarker; //darken it even more
		newestCol.a = 1; //make sure it's 100% opaqueish
		myMaterial3.color = newestCol.ToColor (); //make our wall this new color

		myMaterial4.color = grad.ToColor (); //set the color for the rugs!
	}
}
