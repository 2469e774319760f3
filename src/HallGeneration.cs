/*
 * Builds a level from straight halls that branch at junctions. Start lays one hall, and each time
 * this object's trigger touches a collider tagged Junction, OnTriggerStay builds two more halls
 * from that point and regroups their blocks under a new Hall object. Hallway lays blocks along
 * negative z from the shared myVector, then turns the whole hall by the shared myEuler, so both
 * must be set before each call. New junctions are kept in allJunctions until reached.
 */
using UnityEngine;
using System.Collections.Generic;

public class HallGeneration : MonoBehaviour {

	//remember that the original MUST be a perfect square so we can scale our rooms properly
	//geometry should be made on a 4x4 scale
	public GameObject floorFab;
	public GameObject junctionFloorFab;
	public GameObject replacementFloorFab;
	public GameObject doorWallFab;
	public GameObject emptyWallFab;
	public GameObject ceilingLightFab;
	public GameObject paintingFab;

	/// <summary>
	/// Must hold at least one sprite, because each painting picks an index into it with no empty
	/// case.
	/// </summary>
	public Sprite[] paintings;

	/// <summary>
	/// Shared cursor: Hallway starts from it and leaves it at the new junction's unrotated
	/// position.
	/// </summary>
	Vector3 myVector = new Vector3(0, 0, 0);
	Vector3 oneEighty = new Vector3(0, 180, 0);
	Vector3 myEuler = new Vector3(0, 0, 0);

	bool everyOther = true;

	public List<GameObject> allJunctions;

	// Use this for initialization
	void Start () {
		Hallway ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerStay (Collider other) {
		if (other.tag == "Junction") {
			GameObject myJunction = other.gameObject;

			// Turning the collider off stops later stay events from building this junction again.
			myJunction.GetComponent<BoxCollider>().enabled = false;
			allJunctions.Remove(myJunction);


			GameObject bigHall = new GameObject("Hall");
			bigHall.transform.position = myJunction.transform.position;

			myVector = myJunction.transform.position;
			// Headings accumulate: from 0, this junction makes halls at 90 and 270 degrees, and
			// the next one at 360 and 540.
			myEuler.y += 90;
			Transform leftBit = Hallway().transform;

			myVector = myJunction.transform.position;
			myEuler.y += 180;
			Transform rightBit = Hallway().transform;

			myVector = myJunction.transform.position;

			rightBit.parent = bigHall.transform;
			leftBit.parent = bigHall.transform;

			// Moving the blocks to the scene root and destroying the emptied holders leaves them
			// to be gathered under bigHall below.
			rightBit.DetachChildren ();
			leftBit.DetachChildren ();


			Destroy (rightBit.gameObject);
			Destroy (leftBit.gameObject);



			// Only root-level objects with the block names are collected, which picks up the
			// blocks just detached; blocks still inside another hall keep their parent.
			GameObject[] everything = FindObjectsOfType(typeof(GameObject)) as GameObject[];

			foreach (GameObject locate in everything) {

				if (locate.transform.parent == null) {

					if ((locate.name == "HallBlock") || (locate.name == "JunctionBlock")) {
						locate.transform.parent = bigHall.transform;
					}
				}
			}
		}
	}

	/// <summary>
	/// Gives an odd length from 5 to 15, since the integer range excludes 16 and even draws are
	/// retried. An odd count starts and ends with painted blocks: 5 gives painted, door, painted,
	/// door, painted.
	/// </summary>
	int HallLength() {

		int tempLength;

		do {
			tempLength = Random.Range (4, 16);
		} while (IsEven(tempLength));

		return tempLength;

	}


	bool IsEven (int number) {
		if (number % 2 == 0) {
			return true;
		} else {
			return false;
		}
	}

	public GameObject Hallway() {
		GameObject HallHallway = new GameObject ("Hall"); //we need a master "Hall" object so that the junctions can go:
		HallHallway.transform.position = myVector;

		int myHallLength = HallLength ();

		myVector.z += -4;

		everyOther = true;

		for (int i = 0; i<myHallLength; i++) {

			GameObject HallBlock = new GameObject ("HallBlock");
			HallBlock.transform.position = myVector;
			HallBlock.transform.parent = HallHallway.transform;
	

			GameObject hallFloor = GameObject.Instantiate (floorFab) as GameObject;
			hallFloor.transform.position = myVector;
			hallFloor.transform.parent = HallBlock.transform;

			if (everyOther == false) {//if it's false (not the 1 in a negation) then create door walls, else create normal walls

				GameObject doorWall = GameObject.Instantiate (doorWallFab) as GameObject;
				doorWall.transform.position = myVector;
				doorWall.transform.parent = HallBlock.transform;



				GameObject doorWallReverse = GameObject.Instantiate (doorWallFab) as GameObject;
				doorWallReverse.transform.position = myVector;
				doorWallReverse.transform.eulerAngles = oneEighty;
				doorWallReverse.transform.parent = HallBlock.transform;

			} else {
				GameObject emptyWall = GameObject.Instantiate (emptyWallFab) as GameObject;
				emptyWall.transform.position = myVector;
				emptyWall.transform.parent = HallBlock.transform;

				GameObject emptyWallReverse = GameObject.Instantiate (emptyWallFab) as GameObject;
				emptyWallReverse.transform.position = myVector;
				emptyWallReverse.transform.eulerAngles = oneEighty;
				emptyWallReverse.transform.parent = HallBlock.transform;

				GameObject lightsBabyLights = GameObject.Instantiate (ceilingLightFab) as GameObject;
				lightsBabyLights.transform.position = myVector;
				lightsBabyLights.transform.parent = HallBlock.transform;

				GameObject paintingOne = GameObject.Instantiate (paintingFab) as GameObject;
				paintingOne.transform.position = myVector;
				paintingOne.transform.parent = HallBlock.transform;
				// The prefab needs an Offset child with frameMaker and an Offset/Image sprite, and
				// the sprite is set before UpdatePainting runs.
				paintingOne.transform.Find("Offset/Image").gameObject.GetComponent<SpriteRenderer>().sprite = paintings[Random.Range(0, paintings.Length)];
				paintingOne.transform.Find("Offset").gameObject.GetComponent<frameMaker>().UpdatePainting();
				paintingOne.transform.Find("Offset").gameObject.GetComponent<frameMaker>().StaggerPainting();

				GameObject paintingTwo = GameObject.Instantiate (paintingFab) as GameObject;
				paintingTwo.transform.position = myVector;
				paintingTwo.transform.parent = HallBlock.transform;
				paintingTwo.transform.eulerAngles = oneEighty;
				paintingTwo.transform.Find("Offset/Image").gameObject.GetComponent<SpriteRenderer>().sprite = paintings[Random.Range(0, paintings.Length)];
				paintingTwo.transform.Find("Offset").gameObject.GetComponent<frameMaker>().UpdatePainting();
				paintingTwo.transform.Find("Offset").gameObject.GetComponent<frameMaker>().StaggerPainting();

			}

			everyOther = !everyOther;

			myVector.z += -4;
		
		}

		//make a new junction at the end of the hall
			GameObject jblocker = new GameObject ("JunctionBlock");
			jblocker.tag = "Junction";
			allJunctions.Add(jblocker);

		GameObject finalJunction = GameObject.Instantiate (junctionFloorFab) as GameObject;
		// After the loop myVector is one step past the last block, so a length-5 hall puts its
		// junction 24 units from its origin.
		finalJunction.transform.position = myVector;
		jblocker.transform.position = myVector;
		finalJunction.transform.parent = jblocker. transform; 

		jblocker.transform.parent = HallHallway.transform;

		// Rotating the root last swings every block, laid out in world space along negative z,
		// around the hall's origin.
		HallHallway.transform.eulerAngles = myEuler;

		Vector3 fwd = jblocker.transform.position - HallHallway.transform.position;
		Debug.DrawRay(HallHallway.transform.position, fwd, Color.green, 100f, true);
		// The ray length, length*4+4, equals the distance to the junction, so only objects along
		// this hall are checked.
		RaycastHit[] hits = Physics.RaycastAll(HallHallway.transform.position, fwd, (myHallLength * 4)+4);
		for (int i=0; i<hits.Length; i++) {
			if (hits[i].transform.root.gameObject != HallHallway.transform.gameObject) {
			if (hits[i].transform.gameObject.tag != "Player") {
				
				Debug.Log("Hit foreign object! It is named: " + hits[i].transform.name);
				
				// A crossed hall is destroyed, but its junctions are renamed and moved into this
				// hall first; walking the children backwards keeps indices valid as they are
				// reparented.
				Transform crossedRoot = hits[i].transform.root;
				for (int c = crossedRoot.childCount - 1; c >= 0; c--) {
					Transform child = crossedRoot.GetChild (c);
				
					if (child.name == "JunctionBlock") {
						child.name = "SavedJunction";
						child.parent = HallHallway.transform;
					}
				
				}
				Destroy(crossedRoot.gameObject);
			}
			
			}
		}

		return HallHallway;
	}
}
