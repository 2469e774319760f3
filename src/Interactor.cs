using UnityEngine;
using System.Collections;

public class Interactor : MonoBehaviour {

	public float rayLength = 1.25f;
	public AudioClip[] doorKnocks;
	public string playerNumber;

	//force looking on the player
	public bool forceLook;
	public Vector3 vectorToLookAt;

	public bool playerCanWinGame = true;

	GameObject paintingToFix;

	public GameObject fabInitialJunct;

	// Use this for initialization
	void Start () {

	}

	void OpenTheDoor() {
		Debug.Log ("Opening door!");
		playerCanWinGame = false;
		gameObject.GetComponent<MenuNav> ().LoadWhatever ("Victory");
	}
	
	// Update is called once per frame
	void Update () {


		if (Input.GetButtonDown ("Interact")) {

			// The ray goes from the screen centre and reaches only rayLength units, 1.25 by
			// default.
			Ray ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0f));
			RaycastHit hit;
			
			if (Physics.Raycast(ray, out hit, rayLength)) {

				bool iHaveCorrectKey = false;

				if (hit.transform.tag == "Door") {
					
					GameObject myPlacard = hit.transform.Find ("Placard").gameObject;
					string hisName = myPlacard.GetComponent<placardNumbers> ().numString;

					// This is a string comparison, so the placard must hold the plain decimal form
					// of keyNumber.
					if (hisName == gameObject.GetComponent<KeyCard>().keyNumber.ToString()) {
						
						iHaveCorrectKey = true;
						
					}
				}

				if (hit.transform.tag == "Door") {
					AudioSource knocker = hit.transform.Find("Knocker").GetComponent<AudioSource>();

					knocker.clip = doorKnocks[Random.Range(0, doorKnocks.Length)];
					knocker.volume = Random.Range(0.8f, 1f);
					knocker.pitch = Random.Range(0.95f, 1.15f);

					knocker.Play();

					// Doors need "Knocker" and "Sounds" children.
					hit.transform.Find("Sounds").GetComponent<soundControl>().SomeonesHere();

					if (playerCanWinGame) {
						if (iHaveCorrectKey) {
									// Knocking again within a second restarts the delay instead of
									// queueing a second load. OpenTheDoor clears playerCanWinGame,
									// so it runs once.
									CancelInvoke ("OpenTheDoor");
									Invoke ("OpenTheDoor", 1f);
							}
						}
				}
				
				if (hit.transform.tag == "Comp") {
						hit.transform.parent.parent.gameObject.GetComponent<CompControl>().NextScreen();
					hit.transform.parent.parent.gameObject.GetComponent<MacSound>().PlaySound();
				}

				if (hit.transform.tag == "Painting") { //if we click on a painting, we straighten it
					//rotate our painting around and play a sound!
					paintingToFix = hit.transform.gameObject;
					StartCoroutine(RotatePainting(paintingToFix));
				}
				
			}
		}
	}

	IEnumerator RotatePainting (GameObject paintingToFix) {
		Vector3 startVector = paintingToFix.transform.eulerAngles; //get the current euler angles;
		Vector3 normalVector = new Vector3 (0, startVector.y, 0);

		float currentAngle = startVector.z;

		bool areWeDoneHere = false;

		if (startVector != normalVector) { //if this is true, then the painting is crooked, and we need to fix it

			paintingToFix.GetComponent<AudioSource>().Play(); //playing this audio will loop!

			do {
				//lerp the painting until it's in the right place
				if (Mathf.Abs(Mathf.DeltaAngle(paintingToFix.transform.eulerAngles.z, normalVector.z)) > 0.01f) {
					// With t = deltaTime, each frame closes about 1/60 of the remaining angle at
					// 60 fps. The tilt slows as it nears level, then snaps once within 0.01.
					currentAngle = Mathf.LerpAngle(currentAngle, normalVector.z, Time.deltaTime);
					paintingToFix.transform.eulerAngles = new Vector3(0, startVector.y, currentAngle);
				} else {
					paintingToFix.transform.eulerAngles = normalVector;
					areWeDoneHere = true;
					paintingToFix = null;
				}
				yield return 0;
			} while (areWeDoneHere == false);

		}


		yield return 0;
	}

}
