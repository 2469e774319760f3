/*
 * Stores one junction's hall lengths, first room numbers and linked hall objects, which
 * newHallwayGen fills in and reads.
 */
using System.Collections.Generic;
using UnityEngine;

public class junctionData : MonoBehaviour {

    public int leftHallLength;
    public int rightHallLength;
    public int startingNumber;
    public int otherHallLength;
    public int otherHallNumber;
    public List<GameObject> childHalls = new List<GameObject>();

    void Awake()
    {

    }
}
