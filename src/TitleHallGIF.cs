/*
 * Runs the same scrolling corridor as a variant. Seventeen chunks are queued on Start, new ones
 * follow every 4/moveSpeed seconds while this object moves back along z, and each chunk lasts
 * 80/moveSpeed seconds, or 20 chunk lengths of travel. Both placards on every door chunk show
 * lastNumber as it currently stands, and painting chunks are placed without further setup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TitleHallGIF : MonoBehaviour {

	public GameObject fabPaintingChunk;
	public GameObject fabDoorChunk;
	bool everyOther = false; 
	public float moveSpeed;

	public int lastNumber;
	public Vector3 myVector = new Vector3(0.0f,0.0f,0.0f);
	/// <summary>
	/// Starts empty; assigning through the indexer adds a key on its first use.
	/// </summary>
	public Dictionary<int, bool> roomNumbers = new Dictionary<int, bool>();

	private void Start () {
		NewHall ();
		NewHall ();
		NewHall ();
		NewHall ();
		NewHall ();
		NewHall ();
		NewHall ();
		NewHall ();
		NewHall ();
		NewHall ();
		NewHall ();
		NewHall ();
		NewHall ();
		NewHall ();
		NewHall ();
		NewHall ();
		NewHall ();
		InvokeRepeating ("NewHall", 4.0f/moveSpeed, 4.0f/moveSpeed);

	}

	Vector3 RoundVector (Vector3 uglyVector) { 
		Vector3 roundyVector = new Vector3 (Mathf.Round (uglyVector.x), Mathf.Round (uglyVector.y),Mathf.Round (uglyVector.z));
		return roundyVector;
	}

	void NewHall () {
		bool makePainting = false;
		bool makeDoors = false;
		GameObject newType = fabDoorChunk;

		if (everyOther) {
			newType = fabDoorChunk;
			makeDoors = true;
		} else {
			newType = fabPaintingChunk;
			makePainting = true;
		}
		everyOther = !everyOther;

		GameObject newPlatform = Instantiate (newType) as GameObject;
		// Chunks are not parented to this object, so they stay in place while it moves.
		newPlatform.transform.position = myVector;
		myVector.z -= 4;
		myVector = RoundVector(myVector);

		if (makeDoors) {
			int num0 = lastNumber;
			lastNumber = num0;
			// first door
			newPlatform.transform.Find ("DoorWall/Hinge/Door/Placard").GetComponent<placardNumbers> ().numString = num0.ToString ();
			roomNumbers [num0] = true;
			newPlatform.transform.Find ("DoorWall/Hinge/Door/Placard").GetComponent<placardNumbers> ().SetNumbers ();

			int num1 = lastNumber;
			lastNumber = num1;
			// second door
			newPlatform.transform.Find ("DoorWall/Hinge/Door0/Placard").GetComponent<placardNumbers> ().numString = num1.ToString ();
			roomNumbers [num1] = true;
			newPlatform.transform.Find ("DoorWall/Hinge/Door0/Placard").GetComponent<placardNumbers> ().SetNumbers ();
			StartCoroutine (AddNumbersBack(num0));
			StartCoroutine (AddNumbersBack(num1));
		}

		if (makePainting) {
		}

		Destroy (newPlatform, 80.0f / moveSpeed);
	}

	/// <summary>
	/// Clears a mark after the same delay as chunk removal; because both doors carry one number,
	/// two coroutines clear the same key.
	/// </summary>
	IEnumerator AddNumbersBack (int other) {
		yield return new WaitForSeconds(80.0f/moveSpeed);
		roomNumbers[other] = false;
	}

	private void Update () {
		transform.Translate(Vector3.back * Time.deltaTime * moveSpeed, Space.World);
	}
}
