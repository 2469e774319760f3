/*
 * Spawns a neon prefab under the child Neons every myRate seconds, starting after one interval,
 * until StopRepeating.
 */
using UnityEngine;

public class NeonGenerator : MonoBehaviour {

	public GameObject fabNeon;
	public float myRate;

	// Use this for initialization
	void Start () {
		StartRepeating();
	}

	public void StartRepeating () {
		InvokeRepeating ("Spawn", myRate, myRate);
	}

	public void StopRepeating () {
		CancelInvoke ("Spawn");
	}
	
	void Spawn() {
		GameObject theObject = GameObject.Instantiate (fabNeon) as GameObject;
		// false keeps the prefab's local layout.
		theObject.transform.SetParent(transform.Find("Neons"), false);
	}
}
