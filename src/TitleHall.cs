/*
 * Generates an endless title-screen corridor. Each NewHall places one 4-unit chunk further along
 * negative z, alternating painting chunks and door chunks, while Update slides this object the
 * same way at moveSpeed. Start queues eleven chunks ahead, and InvokeRepeating then adds one every
 * 4/moveSpeed seconds, the time this object takes to move one chunk length. Door chunks get
 * consecutive placard numbers that wrap at highestNumber, and each chunk, along with its numbers'
 * marks in roomNumbers, is cleared after 60/moveSpeed seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TitleHall : MonoBehaviour {

	public GameObject fabPaintingChunk;
	public GameObject fabDoorChunk;
	/// <summary>
	/// Toggled for each chunk; starting false makes the first chunk a painting chunk.
	/// </summary>
	bool everyOther = false; 
	public float moveSpeed;

	public int lastNumber;
	public Vector3 myVector = new Vector3(0.0f,0.0f,0.0f);
	/// <summary>
	/// Keys 1 to highestNumber - 1 start false; a door's number is set true when shown and set back
	/// to false when its chunk expires.
	/// </summary>
	public Dictionary<int, bool> roomNumbers = new Dictionary<int, bool>();
	public int highestNumber = 1000;

	private void Start () {
		// Integer Random.Range gives 0 to 999 here, so the first door number is 1 to 1000.
		lastNumber = Random.Range (0,highestNumber);
		for (int x = 1; x < highestNumber; x++) {
			roomNumbers.Add (x, false);	
		}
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

	/// <summary>
	/// Returns the number after lastNumber, wrapping to 1 once lastNumber reaches highestNumber:
	/// with highestNumber 1000, lastNumber 999 gives 1000, and 1000 then gives 1.
	/// </summary>
	int NumberToUse () {
		if (lastNumber >= highestNumber) {
			return 1;
		}
		return lastNumber + 1;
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
		newPlatform.transform.position = myVector;
		// Rounding keeps the spawn point on whole units.
		myVector.z -= 4;
		myVector = RoundVector(myVector);

		if (makeDoors) {
			int num0 = NumberToUse ();
			// lastNumber is updated between the two calls so that the two doors get consecutive
			// numbers.
			lastNumber = num0;
			// first door
			newPlatform.transform.Find ("DoorWall/Hinge/Door/Placard").GetComponent<placardNumbers> ().numString = num0.ToString ();
			roomNumbers [num0] = true;
			newPlatform.transform.Find ("DoorWall/Hinge/Door/Placard").GetComponent<placardNumbers> ().SetNumbers ();

			int num1 = NumberToUse ();
			lastNumber = num1;
			// second door
			newPlatform.transform.Find ("DoorWall/Hinge/Door0/Placard").GetComponent<placardNumbers> ().numString = num1.ToString ();
			roomNumbers [num1] = true;
			newPlatform.transform.Find ("DoorWall/Hinge/Door0/Placard").GetComponent<placardNumbers> ().SetNumbers ();
			StartCoroutine (AddNumbersBack(num0));
			StartCoroutine (AddNumbersBack(num1));
		}

		if (makePainting) {
			// Both painting slots on the chunk are restyled independently.
			newPlatform.transform.Find ("Painting/Offset").GetComponent<frameMaker> ().StaggerPainting ();
			newPlatform.transform.Find ("Painting/Offset0").GetComponent<frameMaker> ().StaggerPainting ();
		}

		// The chunk lives for as long as this object takes to move 60 units, which is 15 chunk
		// lengths.
		Destroy (newPlatform, 60.0f / moveSpeed);
	}

	/// <summary>
	/// Frees a door number after the same delay as its chunk's destruction.
	/// </summary>
	IEnumerator AddNumbersBack (int other) {
		yield return new WaitForSeconds(60.0f/moveSpeed);
		roomNumbers[other] = false;
	}

	private void Update () {
		// Moves along world -z at moveSpeed units per second, whatever this object's rotation.
		transform.Translate(Vector3.back * Time.deltaTime * moveSpeed, Space.World);
	}
}
