using UnityEngine;

public class MenuNav : MonoBehaviour {

	public float timeToQuit;

	public GameObject loadGraphic;
	public GameObject loadGraphic2;

	public string sceneToLoad;

	/// <summary>
	/// The fade starts at once and the load runs timeToQuit seconds later. The scene name is kept
	/// in a field because Invoke passes no arguments.
	/// </summary>
	public void LoadWhatever(string scene) {
		// The main camera must have niceFade here. Only the later step checks for it.
		Camera.main.GetComponent<niceFade> ().FadeToBlack ();

		sceneToLoad = scene;
		Invoke ("FakeLoadGame", timeToQuit);
	}

	public void FakeLoadGame () {
		
		loadGraphic.SetActive (true);
		loadGraphic2.SetActive (true);

		//kill fade animation because it's not gonna turn back on because I'm about to murder the whole scene with load
		if (Camera.main.GetComponent<niceFade> () != null) {
			Camera.main.GetComponent<niceFade>().fadeToBlack = false;
			Camera.main.GetComponent<niceFade>().darknessValue = 0;
		}

		if (gameObject.GetComponent<escapeTheGame>() != null) {
			gameObject.GetComponent<escapeTheGame>().darknessValue = 0; //still black, needs to be not black now omg
		}
		
		Application.LoadLevel (sceneToLoad);
	}

	public void QuitGame() {
		// Application.Quit does nothing in the editor, so only the log shows there.
		Invoke ("QuitGameReally", timeToQuit);
	}
	
	void QuitGameReally() {
		Debug.Log ("Quitting the Game!");
		Application.Quit ();
	}
}
