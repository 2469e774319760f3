/*
 * Builds a randomly sized, walled room of floor tiles filled with randomly placed props under one
 * parent object, and on Start builds one at the origin. ConstructRoom first asks the
 * AestheticMaker on the same object to set aesthetics and picks a floor texture. It then lays a
 * square grid of wall and floor pieces and scatters palms, cones, cubes, spheres and grid-snapped
 * columns inside the walls. It adds one fixed piece near the far wall and only then moves the
 * finished parent to the requested position; every piece is parented to the room, so that last
 * move carries them all.
 */
using UnityEngine;
using UnityEngine.UI;

public class TempBonusRoomMaker : MonoBehaviour {
	public GameObject fabPalm;
	public GameObject fabCone;
	public GameObject fabCube;
	public GameObject fabSphere;
	public GameObject fabColumn;
	public GameObject fabComp;
	public GameObject fabAesFloor;
	public Material aesFloorMat;
	public Texture[] aesFloorTexes;
	public GameObject fabSkyBox;
	public GameObject fabSkyBoxThin;

	void Start () {
		ConstructRoom (new Vector3 (0.0f, 0.0f, 0.0f));
	}

	/// <summary>
	/// Snaps a position to the 4-unit floor grid: each axis is rounded to a whole number, then to
	/// the nearest multiple of 4. For example (7.3, 0, -13.2) becomes (7, 0, -13) and then (8, 0,
	/// -12). Mathf.Round sends exact halves to the even number.
	/// </summary>
	Vector3 RoundVector (Vector3 uglyVector) { 
		Vector3 roundyVector = new Vector3 (Mathf.Round (uglyVector.x), Mathf.Round (uglyVector.y),Mathf.Round (uglyVector.z));
		Vector3 veryRoundyVector = new Vector3 (Mathf.Round (roundyVector.x / 4.0f) * 4, Mathf.Round (roundyVector.y / 4.0f) * 4, Mathf.Round (roundyVector.z / 4.0f) * 4);
		return veryRoundyVector;
	}


	/// <summary>
	/// Returns the new room's root object. The room is laid out around the origin, with the near
	/// wall at z = 0 and the room running toward negative z, and is moved to startVector only at
	/// the end.
	/// </summary>
	public GameObject ConstructRoom (Vector3 startVector) {
		// Integer Random.Range excludes its maximum, so halfWidth is 3 or 4 and halfLength is 7 or
		// 9.
		int halfWidth = Random.Range (3, 5);
		Debug.Log (halfWidth);
		int halfLength = halfWidth * 2 + 1;
		Debug.Log (halfLength);

		GetComponent<AestheticMaker> ().SetAesthetics ();
		// The texture is written onto the material itself, so every renderer using aesFloorMat
		// shows it; an empty aesFloorTexes array makes the index fail.
		aesFloorMat.mainTexture = aesFloorTexes[Random.Range(0, aesFloorTexes.Length)];

		//build floor/walls
		Vector3 newPos = new Vector3(0.0f, 0.0f, 0.0f);
		GameObject myRoom = new GameObject ("MysteryRoom");
		myRoom.transform.position = newPos;

		//set starting point to build floor from
		newPos.x = (-halfWidth - 1) * 4;
		// x walks the columns from left to right and y walks the rows from z = 0 backwards; both
		// loops run halfLength + 2 times, so the outline is square.
		for (int x = 0; x < (halfLength + 2); x++) {
			for (int y = 0; y < (halfLength + 2); y++) {
				//top corner wall
				if (x == halfWidth + 1 && y == 0) {
					GameObject cornerWall = Instantiate (fabSkyBox) as GameObject;
					cornerWall.transform.position = new Vector3(newPos.x, newPos.y, newPos.z);
					cornerWall.transform.parent = myRoom.transform;
				}
				// top wall
				else if (y == 0) {
					GameObject topWall = Instantiate (fabSkyBox) as GameObject;
					topWall.transform.position = new Vector3(newPos.x, newPos.y, newPos.z);
					topWall.transform.parent = myRoom.transform;
				} 
				else if (x == 0 || x == (halfLength + 1) || y == (halfLength + 1)) {
					GameObject edgeWall = Instantiate (fabSkyBox) as GameObject;
					edgeWall.transform.position = new Vector3(newPos.x, newPos.y, newPos.z);
					edgeWall.transform.parent = myRoom.transform;
				}
				else {
					GameObject newAesFloor = Instantiate (fabAesFloor) as GameObject;
					newAesFloor.transform.position = newPos;
					newAesFloor.transform.parent = myRoom.transform;
				}
				newPos.z -= 4.0f;
			}
			// Resets z for the next column, which works because the grid starts at z = 0.
			newPos.z = 0;
			newPos.x += 4.0f;
		}

		//props
		int numPalms = Random.Range(10,20);
		// Prop counts also come from integer ranges, so each maximum is excluded.
		int numCones = Random.Range(2,10);
		int numCubes = Random.Range(0,10);
		int numSphere = Random.Range(0,1);
		int numColumns = Random.Range (3, 12);
		// Keeps prop centres 2 units inside the floor area: with halfWidth 3 and halfLength 7, x
		// is bounded by -10 and 10 and z by -6 and -26.
		float buffer = 2.0f;

		for (int x = 0; x < numPalms; x++) {
			GameObject newPropPalm = Instantiate (fabPalm) as GameObject;
			newPropPalm.transform.parent = myRoom.transform;
			newPos = new Vector3(Random.Range(-halfWidth*4 + buffer, halfWidth*4 - buffer), 0f, Random.Range(-4f - buffer, -halfLength * 4 + buffer));
			newPropPalm.transform.position = newPos;
			// Palms get a uniform scale of 3 to 6 and a random yaw only.
			float scale = Random.Range (3.0f, 6.0f);
			Vector3 rotScale = new Vector3 (scale, scale, scale);
			newPropPalm.transform.localScale = rotScale;
			Vector3 rot = new Vector3 (0f, Random.Range (0f, 360f), 0f);
			newPropPalm.transform.eulerAngles = rot;
		}
		for (int x = 0; x < numCones; x++) {
			GameObject newPropCone = Instantiate (fabCone) as GameObject;
			newPropCone.transform.parent = myRoom.transform;
			newPos = new Vector3(Random.Range(-halfWidth*4 + buffer, halfWidth*4 - buffer), 0f, Random.Range(-4f - buffer, -halfLength * 4 + buffer));
			newPropCone.transform.position = newPos;
			float scale = Random.Range (1.0f, 1.5f);
			// Cones share one random width but get a separate stretch of 1 to 8 along their local
			// z.
			Vector3 rotScale = new Vector3 (scale, scale, Random.Range(1.0f, 8.0f));
			newPropCone.transform.localScale = rotScale;
		}
		for (int x = 0; x < numCubes; x++) {
			GameObject newPropCube = Instantiate (fabCube) as GameObject;
			newPropCube.transform.parent = myRoom.transform;
			newPos = new Vector3(Random.Range(-halfWidth*4 + buffer, halfWidth*4 - buffer), 0f, Random.Range(-4f - buffer, -halfLength * 4 + buffer));
			newPropCube.transform.position = newPos;
			float scale = Random.Range (1.0f, 2.0f);
			Vector3 rotScale = new Vector3 (scale, scale, scale);
			newPropCube.transform.localScale = rotScale;
			// Cubes are turned 270 degrees about x before a random yaw.
			Vector3 rot = new Vector3 (270, Random.Range (0f, 360f), 0f);
			newPropCube.transform.eulerAngles = rot;
		}
		for (int x = 0; x < numSphere; x++) {
			GameObject newPropSphere = Instantiate (fabSphere) as GameObject;
			newPropSphere.transform.parent = myRoom.transform;
			newPos = new Vector3(Random.Range(-halfWidth*4 + buffer, halfWidth*4 - buffer), 0f, Random.Range(-4f - buffer, -halfLength * 4 + buffer));
			newPropSphere.transform.position = newPos;
			float scale = Random.Range (1.0f, 2.0f);
			Vector3 rotScale = new Vector3 (scale, scale, scale);
			newPropSphere.transform.localScale = rotScale;
		}
		// oversized
		for (int x = 0; x < numColumns; x++) {
			GameObject newPropColumn = Instantiate (fabColumn) as GameObject;
			newPropColumn.transform.parent = myRoom.transform;
			Vector3 newPos2 = new Vector3(Random.Range(-halfWidth*4 + buffer, halfWidth*4 - buffer), 0f, Random.Range(-4f - buffer, -halfLength * 4 + buffer));
			// Columns alone are snapped with RoundVector, so they line up with the 4-unit floor
			// cells.
			newPropColumn.transform.position = RoundVector(newPos2);
			float scale = 4.0f;
			Vector3 rotScale = new Vector3 (scale, scale, scale);
			newPropColumn.transform.localScale = rotScale;
		}

		// lil floor section
		GameObject newPropComp = Instantiate (fabComp) as GameObject;
		newPropComp.transform.parent = myRoom.transform;
		// With halfLength 7 this is z = -29, just past the centre of the last floor row at -28 and
		// before the far wall at -32.
		Vector3 position = new Vector3 (0.0f, 0.0f, -halfLength * 4 - 1);
		newPropComp.transform.position = position;
		// Moved last, so every child built at origin-relative positions is carried along.
		myRoom.transform.position = startVector;

		return myRoom;
	}
}
