/*
 * Generates hallways around junctions: when this object's trigger overlaps a collider tagged
 * Junction, OnTriggerStay marks that junction's room numbers as seen and builds new halls from it.
 * It then replaces the previously triggered junction with a fresh copy and destroys old halls.
 * BranchingHallway lays two halls in opposite directions and InitialHallway lays one straight
 * hall, each ending in new junctions whose lengths and numbers NewJunctionData picks. Both
 * builders share myVector and myEuler as a cursor that OnTriggerStay sets before calling them.
 * FindSafeNumber picks number ranges by consulting seenNumbers.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class newHallwayGen : MonoBehaviour {

    public GameObject fabDoorChunk;
    public GameObject fabPaintingChunk;
    public GameObject fabEmptyChunk;
    public GameObject fabJunctionChunk;
    public GameObject fabJunctionChunkAlt;
    public GameObject initialJunctionChunk;
    /// <summary>
    /// Gets each junction instantiated by BranchingHallway and InitialHallway.
    /// </summary>
    public List<GameObject> allJunctions;
    /// <summary>
    /// Junction handled on the previous trigger; the next trigger swaps it for a new instance and
    /// destroys it. Null until the first junction is triggered.
    /// </summary>
    public GameObject lastJunctionTriggered;
    /// <summary>
    /// Hall root returned by the latest builder call; OnTriggerStay adds it to the triggered
    /// junction's childHalls before cleanup compares against that list.
    /// </summary>
    public GameObject lastHallGenerated;

    /// <summary>
    /// Junction whose junctionData BranchingHallway reads with no null check, so it must be
    /// assigned before that call.
    /// </summary>
    public GameObject referenceJunction;

    /// <summary>
    /// World-position cursor: set to a junction's position, moved -4 on z per chunk, and reset to
    /// the origin at the end of InitialHallway.
    /// </summary>
    public Vector3 myVector = new Vector3(0,0,0);
    /// <summary>
    /// Yaw for each built hall; BranchingHallway adds 90 and then 180 to it, and OnTriggerStay
    /// reloads it from the junction afterwards.
    /// </summary>
    public Vector3 myEuler = new Vector3(0, 0, 0);
    /// <summary>
    /// Running door number while a hall is filled: it counts up on the right and straight halls and
    /// down on the left hall.
    /// </summary>
    private int doorNumber;

    /// <summary>
    /// HallLength draws from smallest up to but not including largest and keeps only odd values, so
    /// that range must hold at least one odd number.
    /// </summary>
    public int smallestHallSize = 7;
    public int largestHallSize = 15;

    /// <summary>
    /// Each door number placed by a builder is set true here.
    /// </summary>
    public Dictionary<int, bool> roomNumbers = new Dictionary<int, bool>();
    /// <summary>
    /// Keys 1 to highestNumber - 1; a key becomes true once a triggered junction's range covers it.
    /// </summary>
    public Dictionary<int, bool> seenNumbers = new Dictionary<int, bool>();
    public int highestNumber = 1000;


    void Awake()
    {
        // Creates keys 1 to 999 before any trigger runs; the indexer reads in
        // DoesThisRangeHaveFalse need these keys to exist.
        for (int i = 1; i < highestNumber; i++)
        {
            seenNumbers.Add(i, false);
        }
    }

	// Use this for initialization
	void Start ()
    {
	}

    void ResetSeenNumbers()
    {
        for (int i = 1; i < highestNumber; i++)
        {
            // Sets entries to false instead of removing them, so later lookups still find every
            // key.
            seenNumbers[i] = false;
        }
        Debug.Log("Player saw their number! Resetting!");
    }

    bool DoesThisRangeHaveFalse(int start, int howMany)
    {
        // Checks keys start through start + howMany - 2, which is howMany - 1 entries: start 10
        // and howMany 5 check 10 to 13, returning true at the first unseen one.
        for(int i = start; i < start + howMany - 1; i++)
        {
            if (seenNumbers[i] == false)
            {
                return true;
            }
        }
        return false;
    }

    int FindSafeNumber(int doorCount)
    {
        int number;
        bool testForFalse = true;
        // A draw is retried only while its range still holds an unseen number and number +
        // doorCount reaches highestNumber - 7 or more. A draw ending lower, or one whose range is
        // fully seen, is kept: with doorCount 18, number 500 is accepted at once.
        do
        {
            // The integer overload excludes the upper bound, so number is 1 to 999.
            number = Random.Range(1, highestNumber);
            testForFalse = DoesThisRangeHaveFalse(number, doorCount);
        } while (testForFalse && number + doorCount >= highestNumber - 7);
        Debug.Log("Generated halls " + number + " to " + (number + doorCount - 1));
        return number;
    }

    void GetAndSetPlacard(GameObject junct)
    {
        int rightHall = junct.GetComponent<junctionData>().rightHallLength;
        int leftHall = junct.GetComponent<junctionData>().leftHallLength;
        int startingHallNumber = junct.GetComponent<junctionData>().startingNumber;

        // With startingNumber 100, leftHallLength 9 and rightHallLength 11, the top reads <100-107
        // and the bottom 108-117>, matching the numbers BranchingHallway puts on the left and
        // right halls.
        junct.transform.Find("TopPlacard").GetComponent<placardNumbers>().numString = "<" + startingHallNumber.ToString() +
            "-" + (startingHallNumber + leftHall - 2).ToString();

        junct.transform.Find("BottomPlacard").GetComponent<placardNumbers>().numString = (startingHallNumber + leftHall - 1).ToString() +
            "-" + (startingHallNumber + leftHall + rightHall - 3).ToString() + ">";

        junct.transform.Find("TopPlacard").GetComponent<placardNumbers>().SetNumbers();
        junct.transform.Find("BottomPlacard").GetComponent<placardNumbers>().SetNumbers();
    }

    void NewJunctionData(GameObject junct)
    {
        junct.GetComponent<junctionData>().rightHallLength = HallLength();
        junct.GetComponent<junctionData>().leftHallLength = HallLength();
        // Both side lengths are chosen first because FindSafeNumber needs their combined count of
        // left + right - 2 numbers; lengths 9 and 11 give 18.
        int hallLength = junct.GetComponent<junctionData>().rightHallLength + junct.GetComponent<junctionData>().leftHallLength - 2;
        junct.GetComponent<junctionData>().startingNumber = FindSafeNumber(hallLength);

        junct.GetComponent<junctionData>().otherHallLength = HallLength();
        // A hall of odd length L alternates painting and door chunks, starting with a painting,
        // and each door carries two numbers. That gives L - 1 numbers: L = 9 has 4 doors and 8
        // numbers.
        junct.GetComponent<junctionData>().otherHallNumber = FindSafeNumber(junct.GetComponent<junctionData>().otherHallLength - 1);
    }

    /// <summary>
    /// Fires on every physics step while the overlap lasts; disabling the junction's colliders
    /// further down limits this to one pass per junction.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if (other.tag == "Junction")
        {
            int rightHallLength = other.transform.gameObject.GetComponent<junctionData>().rightHallLength;
            int leftHallLength = other.transform.gameObject.GetComponent<junctionData>().leftHallLength;
            int startingNumber = other.transform.gameObject.GetComponent<junctionData>().startingNumber;

            // Start 100, left 9, right 11 gives largestNumber 117 and roomCount 18, so 100 to 117
            // are marked seen.
            int largestNumber = startingNumber + leftHallLength + rightHallLength - 3;
            int roomCount = largestNumber - startingNumber + 1;

            bool sawKeyNumber = false;
            // Needs an active object named Player that carries a KeyCard.
            int mysteryRoom = GameObject.Find("Player").GetComponent<KeyCard>().keyNumber;

            for (int i = 0; i < roomCount; i++)
            {
                // The dictionary setter adds a key that is absent, so numbers above 999 are
                // recorded instead of throwing.
                seenNumbers[startingNumber + i] = true;
                if (startingNumber + i == mysteryRoom)
                {
                    sawKeyNumber = true;
                }
            }

            if (sawKeyNumber == true)
            {
                // The reset runs after marking, so the whole table, this junction's range
                // included, ends up unseen.
                ResetSeenNumbers();
            }

            // Rounding removes float drift from the transform so chunks and angles land on whole
            // numbers.
            myVector = other.transform.position;
            myVector = RoundVector(myVector);
            myEuler = other.transform.eulerAngles;
            myEuler = RoundVector(myEuler);

            if (other.name == "InitialJunctionChunk")
            {
                // The straight hall is turned 180 degrees from the junction's yaw; the 180 is
                // taken off again so BranchingHallway starts from the junction's own yaw.
                myEuler.y += 180;
                myEuler = RoundVector(myEuler);
                // InitialHallway fills the initial junction's data before BranchingHallway reads
                // it, and it also leaves myVector at the origin, where the branching halls are
                // then built.
                InitialHallway();
                myEuler.y -= 180;
                myEuler = RoundVector(myEuler);
                // The junction prefab is expected to have these six children; Find returns null
                // otherwise and the .gameObject access throws.
                Destroy(other.transform.Find("TempWall1").gameObject);
                Destroy(other.transform.Find("TempWall2").gameObject);
                Destroy(other.transform.Find("TempFloor1").gameObject);
                Destroy(other.transform.Find("TempFloor2").gameObject);
                Destroy(other.transform.Find("TempLight1").gameObject);
                Destroy(other.transform.Find("TempLight2").gameObject);

                referenceJunction = other.transform.gameObject;

                lastHallGenerated = BranchingHallway();
                

            } else if (other.name == "JunctionChunk" || other.name == "JunctionChunk(Clone)")
            {
                Destroy(other.transform.Find("TempWall1").gameObject);
                Destroy(other.transform.Find("TempWall2").gameObject);
                Destroy(other.transform.Find("TempFloor1").gameObject);
                Destroy(other.transform.Find("TempFloor2").gameObject);
                Destroy(other.transform.Find("TempLight1").gameObject);
                Destroy(other.transform.Find("TempLight2").gameObject);

                referenceJunction = other.transform.gameObject;

                lastHallGenerated = BranchingHallway();
                
            } else if (other.name == "JunctionChunkNaughty" || other.name == "JunctionChunkNaughty(Clone)")
            {
                Destroy(other.transform.Find("TempWall1").gameObject);
                Destroy(other.transform.Find("TempWall2").gameObject);
                Destroy(other.transform.Find("TempFloor1").gameObject);
                Destroy(other.transform.Find("TempFloor2").gameObject);
                Destroy(other.transform.Find("TempLight1").gameObject);
                Destroy(other.transform.Find("TempLight2").gameObject);

                referenceJunction = other.transform.gameObject;

                lastHallGenerated = BranchingHallway();

            } else
            {
                // Any other junction name gets only four temp pieces cleared and a single straight
                // hall turned 180 degrees from the junction; no branching halls are built.
                Destroy(other.transform.Find("TempWall1").gameObject);
                Destroy(other.transform.Find("TempWall2").gameObject);
                Destroy(other.transform.Find("TempFloor1").gameObject);
                Destroy(other.transform.Find("TempLight1").gameObject);

                referenceJunction = other.transform.gameObject;

                myEuler.y += 180;
                lastHallGenerated = InitialHallway();
                myEuler.y -= 180;
            }

            // Disabled colliders stop further trigger callbacks from this junction, so its halls
            // are built once.
            foreach (Collider col in other.GetComponents<Collider>())
            {
                col.enabled = false;
            }
            
            // From the second junction on, the previous junction is swapped for a fresh instance,
            // whose colliders are enabled, that carries over its data and placards.
            if (lastJunctionTriggered != null)
            {
                // myEuler briefly holds the old junction's rotation for its replacement and is set
                // back to the triggered junction's rotation at the end.
                myEuler = lastJunctionTriggered.transform.eulerAngles;
                myEuler = RoundVector(myEuler);
                if (other.name == "JunctionChunk" || other.name == "JunctionChunk(Clone)")
                {
                    Debug.Log("Player moved forward!");

                    GameObject myJunc =
                        Instantiate(fabJunctionChunkAlt) as GameObject;
                    myJunc.transform.position = lastJunctionTriggered.transform.position;
                    myJunc.transform.eulerAngles = myEuler;
                    // Setting parent keeps the world position just assigned; the replacement joins
                    // the triggered junction's root hierarchy.
                    myJunc.transform.parent = other.transform.root;

                    // After reparenting, root is the triggered junction's root, the same object
                    // the other two cases add.
                    myJunc.GetComponent<junctionData>().childHalls.Add(myJunc.transform.root.gameObject);
                    myJunc.GetComponent<junctionData>().leftHallLength = lastJunctionTriggered.GetComponent<junctionData>().leftHallLength;
                    myJunc.GetComponent<junctionData>().rightHallLength = lastJunctionTriggered.GetComponent<junctionData>().rightHallLength;
                    myJunc.GetComponent<junctionData>().startingNumber = lastJunctionTriggered.GetComponent<junctionData>().startingNumber;
                    myJunc.GetComponent<junctionData>().otherHallLength = lastJunctionTriggered.GetComponent<junctionData>().otherHallLength;
                    myJunc.GetComponent<junctionData>().otherHallNumber = lastJunctionTriggered.GetComponent<junctionData>().otherHallNumber;

                    GetAndSetPlacard(myJunc);

                    // Destroy runs on an old hall once for each entry in the triggered junction's
                    // childHalls that is a different object. An old hall survives only when every
                    // entry is that same hall or the list is empty.
                    foreach (GameObject halls in lastJunctionTriggered.GetComponent<junctionData>().childHalls)
                    {
                        foreach (GameObject curHall in other.transform.gameObject.GetComponent<junctionData>().childHalls)
                        {
                            if (halls != curHall)
                            {
                                Destroy(halls);
                            }
                        }
                    }

                    other.gameObject.GetComponent<junctionData>().childHalls.Add(lastHallGenerated);

                    Destroy(lastJunctionTriggered);

                }
                else if (other.name == "JunctionChunkNaughty" || other.name == "JunctionChunkNaughty(Clone)")
                {
                    Debug.Log("Player is naughty!!!");

                    GameObject myJunc =
                        Instantiate(fabJunctionChunk) as GameObject;
                    // The exact name sends a later trigger on this copy through the naughty case,
                    // and it also passes the exact-name test used when this copy is later the
                    // previous junction.
                    myJunc.name = "JunctionChunkNaughty";
                    myJunc.transform.position = lastJunctionTriggered.transform.position;
                    myJunc.transform.eulerAngles = myEuler;
                    myJunc.transform.parent = other.transform.root;

                    myJunc.GetComponent<junctionData>().childHalls.Add(other.transform.root.gameObject);
                    myJunc.GetComponent<junctionData>().leftHallLength = lastJunctionTriggered.GetComponent<junctionData>().leftHallLength;
                    myJunc.GetComponent<junctionData>().rightHallLength = lastJunctionTriggered.GetComponent<junctionData>().rightHallLength;
                    myJunc.GetComponent<junctionData>().startingNumber = lastJunctionTriggered.GetComponent<junctionData>().startingNumber;
                    myJunc.GetComponent<junctionData>().otherHallLength = lastJunctionTriggered.GetComponent<junctionData>().otherHallLength;
                    myJunc.GetComponent<junctionData>().otherHallNumber = lastJunctionTriggered.GetComponent<junctionData>().otherHallNumber;

                    GetAndSetPlacard(myJunc);

                    other.transform.gameObject.GetComponent<junctionData>().childHalls.Add(lastHallGenerated);

                    // Only a previous junction named exactly JunctionChunkNaughty is cleaned hall
                    // by hall; any other name gets its whole root hierarchy destroyed.
                    if (lastJunctionTriggered.name == "JunctionChunkNaughty")
                    {
                        foreach (GameObject halls in lastJunctionTriggered.GetComponent<junctionData>().childHalls)
                        {
                            // lastHallGenerated was added to this list just above, so the hall
                            // built on this trigger is kept.
                            if (!other.transform.gameObject.GetComponent<junctionData>().childHalls.Contains(halls))
                            {
                                Debug.Log("Destroying the old hall!");
                                Destroy(halls);
                            }
                        }

                        Destroy(lastJunctionTriggered);
                    }
                    else
                    {
                        Destroy(lastJunctionTriggered.transform.root.gameObject);
                    }

                }
                else
                {
                    Debug.Log("Player moved backwards...");
                    // Backwards case: the replacement keeps the prefab's instantiated name, and
                    // the old junction is destroyed on its own after its unlinked halls.
                    GameObject myJunc =
                        Instantiate(fabJunctionChunk) as GameObject;
                    myJunc.transform.position = lastJunctionTriggered.transform.position;
                    myJunc.transform.eulerAngles = myEuler;
                    myJunc.transform.parent = other.transform.root;

                    myJunc.GetComponent<junctionData>().childHalls.Add(other.transform.root.gameObject);
                    myJunc.GetComponent<junctionData>().leftHallLength = lastJunctionTriggered.GetComponent<junctionData>().leftHallLength;
                    myJunc.GetComponent<junctionData>().rightHallLength = lastJunctionTriggered.GetComponent<junctionData>().rightHallLength;
                    myJunc.GetComponent<junctionData>().startingNumber = lastJunctionTriggered.GetComponent<junctionData>().startingNumber;
                    myJunc.GetComponent<junctionData>().otherHallLength = lastJunctionTriggered.GetComponent<junctionData>().otherHallLength;
                    myJunc.GetComponent<junctionData>().otherHallNumber = lastJunctionTriggered.GetComponent<junctionData>().otherHallNumber;

                    GetAndSetPlacard(myJunc);

                    other.transform.gameObject.GetComponent<junctionData>().childHalls.Add(lastHallGenerated);

                    // Halls listed by the triggered junction, including lastHallGenerated added
                    // just before, survive; every other hall of the old junction is destroyed.
                    foreach (GameObject halls in lastJunctionTriggered.GetComponent<junctionData>().childHalls)
                    {
                        if (!other.transform.gameObject.GetComponent<junctionData>().childHalls.Contains(halls))
                        {
                            Destroy(halls);
                        }
                    }

                    Destroy(lastJunctionTriggered);

                }
            }

            // Restores the cursor rotation to the triggered junction's, which later calls start
            // from.
            myEuler = other.transform.eulerAngles;
            myEuler = RoundVector(myEuler);
            lastJunctionTriggered = other.transform.gameObject;
        }
    }

    int HallLength()
    {
        int chosenSize;

        do
        {
            // With the defaults the draw is 7 to 14, and rejecting even values leaves 7, 9, 11 or
            // 13.
            chosenSize = Random.Range(smallestHallSize, largestHallSize);
        } while (IsEven(chosenSize));

        return chosenSize;
    }

    bool IsEven(int number)
    {
        // An odd negative gives remainder -1, which still counts as not even.
        if (number % 2 == 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    Vector3 RoundVector(Vector3 uglyVector)
    {
        // Mathf.Round rounds halves to even, so 89.99998 becomes 90 and 2.5 becomes 2.
        Vector3 prettyVector = new Vector3(Mathf.Round(uglyVector.x), Mathf.Round(uglyVector.y), Mathf.Round(uglyVector.z));
        return prettyVector;
    }

    GameObject BranchingHallway()
    {
        // Named Hall so the root sweep at the end skips it and the other halls.
        GameObject branchHallway = new GameObject("Hall");
        branchHallway.tag = "Hall";

        branchHallway.transform.position = myVector;


        // The initial junction is moved under the first Hall built; once it has a parent, later
        // calls leave it in place.
        if (GameObject.Find("InitialJunctionChunk") != null && GameObject.Find("InitialJunctionChunk").transform.parent == null)
        {
            GameObject.Find("InitialJunctionChunk").transform.parent = branchHallway.transform;
        }

        Vector3 junctVector = myVector;
        int rightHallLength = referenceJunction.GetComponent<junctionData>().rightHallLength;
        int leftHallLength = referenceJunction.GetComponent<junctionData>().leftHallLength;
        doorNumber = referenceJunction.GetComponent<junctionData>().startingNumber;
        bool skipDoor = false;
        bool skipPainting = false;

        // startingNumber 100 and leftHallLength 9 give placardPlug 108; the right hall then
        // numbers 108 upward, and the left hall numbers 107 downward.
        int placardPlug = doorNumber + (leftHallLength - 1);
        doorNumber = placardPlug;

        GameObject branch = new GameObject("TempHall1");
        branch.transform.position = myVector;

        // The first chunk sits one 4-unit step from the junction; with 11 chunks they reach z
        // offset -44 and the end junction lands at -48.
        myVector.z += -4;
        myVector = RoundVector(myVector);

        // skipDoor starts false, so even indices are paintings and odd indices are doors.
        for (int i = 0; i < rightHallLength; i++)
        {
            if (!skipDoor)
            {
                var tempFab = Instantiate(fabPaintingChunk) as GameObject;
                tempFab.transform.position = myVector;
                tempFab.transform.parent = branch.transform;
                tempFab.transform.Find("Painting/Offset").GetComponent<frameMaker>().StaggerPainting();
                tempFab.transform.Find("Painting/Offset0").GetComponent<frameMaker>().StaggerPainting();
            } else
            {
                var tempFab = Instantiate(fabDoorChunk) as GameObject;
                tempFab.transform.position = myVector;
                tempFab.transform.parent = branch.transform;
                tempFab.transform.Find("DoorWall/Hinge/Door/Placard").GetComponent<placardNumbers>().numString = doorNumber.ToString();
                tempFab.transform.Find("DoorWall/Hinge/Door/Placard").GetComponent<placardNumbers>().SetNumbers();
                // Each door chunk takes two consecutive numbers, one per door: 108 and 109 on the
                // first.
                roomNumbers[doorNumber] = true;
                doorNumber++;
                tempFab.transform.Find("DoorWall/Hinge/Door0/Placard").GetComponent<placardNumbers>().numString = doorNumber.ToString();
                tempFab.transform.Find("DoorWall/Hinge/Door0/Placard").GetComponent<placardNumbers>().SetNumbers();
                roomNumbers[doorNumber] = true;
                doorNumber++;
            }

            skipDoor = !skipDoor;
            myVector.z += -4;
            myVector = RoundVector(myVector);
        }

        GameObject rightJunction = Instantiate(fabJunctionChunk) as GameObject;
        allJunctions.Add(rightJunction);
        rightJunction.transform.position = myVector;
        rightJunction.transform.parent = branch.transform;

        // The holder rotates only after its children are placed, so the chunks swing around the
        // junction point where it sits, turning this hall 90 degrees from myEuler.
        myEuler.y += 90;
        myEuler = RoundVector(myEuler);
        branch.transform.eulerAngles = myEuler;

        // childHalls is what the replacement step in OnTriggerStay checks when deciding which
        // halls to destroy.
        rightJunction.GetComponent<junctionData>().childHalls.Add(branchHallway);
        rightJunction.GetComponent<junctionData>().childHalls.Add(branchHallway);

        NewJunctionData(rightJunction);

        GetAndSetPlacard(rightJunction);

        // Back to the junction point so the left hall starts from the same spot.
        myVector = junctVector;
        myVector = RoundVector(myVector);
        // Starts just below the right hall's first number and counts down: 107, 106 and so on down
        // to 100.
        doorNumber = placardPlug - 1;

        GameObject branch2 = new GameObject("TempHall2");
        branch2.transform.position = myVector;

        myVector.z += -4;
        myVector = RoundVector(myVector);

        for (int i = 0; i < leftHallLength; i++)
        {
            if (!skipPainting)
            {
                var tempFab = Instantiate(fabPaintingChunk) as GameObject;
                tempFab.transform.position = myVector;
                tempFab.transform.parent = branch2.transform;
                tempFab.transform.Find("Painting/Offset").GetComponent<frameMaker>().StaggerPainting();
                tempFab.transform.Find("Painting/Offset0").GetComponent<frameMaker>().StaggerPainting();
                // Set in world space while branch2 is still unrotated, so this 180-degree yaw is
                // then carried around with the hall.
                tempFab.transform.Find("Floor").transform.eulerAngles = new Vector3(0, 180, 0);
            }
            else
            {
                var tempFab = Instantiate(fabDoorChunk) as GameObject;
                tempFab.transform.position = myVector;
                tempFab.transform.parent = branch2.transform;
                tempFab.transform.Find("DoorWall/Hinge/Door/Placard").GetComponent<placardNumbers>().numString = doorNumber.ToString();
                tempFab.transform.Find("DoorWall/Hinge/Door/Placard").GetComponent<placardNumbers>().SetNumbers();
                roomNumbers[doorNumber] = true;
                doorNumber--;
                tempFab.transform.Find("DoorWall/Hinge/Door0/Placard").GetComponent<placardNumbers>().numString = doorNumber.ToString();
                tempFab.transform.Find("DoorWall/Hinge/Door0/Placard").GetComponent<placardNumbers>().SetNumbers();
                roomNumbers[doorNumber] = true;
                doorNumber--;
                tempFab.transform.Find("Floor").transform.eulerAngles = new Vector3(0, 180, 0);
            }

            skipPainting = !skipPainting;
            myVector.z += -4;
            myVector = RoundVector(myVector);
        }

        GameObject leftJunction = Instantiate(fabJunctionChunk) as GameObject;
        allJunctions.Add(leftJunction);
        leftJunction.transform.position = myVector;
        leftJunction.transform.parent = branch2.transform;


        // myEuler already carries the +90, so the left hall sits at +270, opposite the right hall.
        myEuler.y += 180;
        myEuler = RoundVector(myEuler);
        branch2.transform.eulerAngles = myEuler;
        leftJunction.GetComponent<junctionData>().childHalls.Add(branchHallway);

        NewJunctionData(leftJunction);



        GetAndSetPlacard(leftJunction);

        // Detaching keeps the children's world positions and rotations, so the holders can go
        // without moving anything.
        branch.transform.DetachChildren();
        branch2.transform.DetachChildren();
        Destroy(branch);
        Destroy(branch2);

        // Every active root object except the listed names, including the chunks and junctions
        // just detached, is moved under the new Hall. The two holders are still alive until their
        // deferred Destroy, so they are swept in too.
        GameObject[] candidates = GameObject.FindObjectsOfType<GameObject>();
        foreach (GameObject candi in candidates)
        {
            if (candi.transform.parent == null && candi.name != "Player" && candi.name != "Hall" && candi.name != "Canvas"
                && candi.name != "DoorKey" && candi.name != "MysteryRoom" && candi.name != "Gradient Cam" &&
                candi.name != "Gradient Plane" && candi.name != "Key")
            {
                candi.transform.parent = branchHallway.transform;
            }
        }

        return branchHallway;
    }

    GameObject InitialHallway()
    {
        GameObject initialHallway = new GameObject("Hall");
        initialHallway.tag = "Hall";
         
        // While the initial junction exists, each call adds this hall to it twice and rerolls its
        // junctionData and placards.
        if (GameObject.Find("InitialJunctionChunk") != null)
        {
            GameObject.Find("InitialJunctionChunk").GetComponent<junctionData>().childHalls.Add(initialHallway);
            GameObject.Find("InitialJunctionChunk").GetComponent<junctionData>().childHalls.Add(initialHallway);
            NewJunctionData(GameObject.Find("InitialJunctionChunk"));
            GetAndSetPlacard(GameObject.Find("InitialJunctionChunk"));
        }

        // The hall root sits at the junction point, which becomes the pivot for the rotation
        // applied at the end.
        initialHallway.transform.position = myVector;

        myVector.z += -4;
        myVector = RoundVector(myVector);

        int otherHallLength;
        // When called from the initial case, referenceJunction is not yet assigned, so this call
        // depends on the initial junction being found.
        if (GameObject.Find("InitialJunctionChunk") != null)
        {
             otherHallLength = GameObject.Find("InitialJunctionChunk").GetComponent<junctionData>().otherHallLength;
            doorNumber = GameObject.Find("InitialJunctionChunk").GetComponent<junctionData>().otherHallNumber;
        } else
        {
             otherHallLength = referenceJunction.GetComponent<junctionData>().otherHallLength;
            doorNumber = referenceJunction.GetComponent<junctionData>().otherHallNumber;
        }

        bool skipDoor = false;

        // Paintings and doors alternate as in BranchingHallway, counting up: otherHallNumber 200
        // with length 9 numbers the doors 200 to 207.
        for (int i = 0; i < otherHallLength; i++)
        {
            if (!skipDoor)
            {
                var tempFab = Instantiate(fabPaintingChunk) as GameObject;
                tempFab.transform.position = myVector;
                tempFab.transform.parent = initialHallway.transform;
                tempFab.transform.Find("Painting/Offset").GetComponent<frameMaker>().StaggerPainting();
                tempFab.transform.Find("Painting/Offset0").GetComponent<frameMaker>().StaggerPainting();
            }
            else
            {
                var tempFab = Instantiate(fabDoorChunk) as GameObject;
                tempFab.transform.position = myVector;
                tempFab.transform.parent = initialHallway.transform;
                tempFab.transform.Find("DoorWall/Hinge/Door/Placard").GetComponent<placardNumbers>().numString = doorNumber.ToString();
                tempFab.transform.Find("DoorWall/Hinge/Door/Placard").GetComponent<placardNumbers>().SetNumbers();
                roomNumbers[doorNumber] = true;
                doorNumber++;
                tempFab.transform.Find("DoorWall/Hinge/Door0/Placard").GetComponent<placardNumbers>().numString = doorNumber.ToString();
                tempFab.transform.Find("DoorWall/Hinge/Door0/Placard").GetComponent<placardNumbers>().SetNumbers();
                roomNumbers[doorNumber] = true;
                doorNumber++;
            }

            skipDoor = !skipDoor;
            myVector.z += -4;
            myVector = RoundVector(myVector);
        }

        GameObject endJunction = Instantiate(fabJunctionChunk) as GameObject;
        allJunctions.Add(endJunction);
        endJunction.transform.position = myVector;
        endJunction.transform.parent = initialHallway.transform;

        endJunction.GetComponent<junctionData>().childHalls.Add(initialHallway);

        // Gives the end junction the exact name that the naughty cases of OnTriggerStay test for.
        endJunction.name = "JunctionChunkNaughty";

        endJunction.GetComponent<junctionData>().childHalls.Add(initialHallway);

        NewJunctionData(endJunction);

        GetAndSetPlacard(endJunction);

        // Rotated after all chunks are placed, so the hall swings around its own position.
        initialHallway.transform.eulerAngles = myEuler;

        // Leaves the cursor at the origin, so a builder called next starts from (0,0,0) unless
        // OnTriggerStay sets myVector again.
        myVector = new Vector3(0, 0, 0);

        return initialHallway;
    }
}
