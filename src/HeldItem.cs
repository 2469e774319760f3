using UnityEngine;

public class HeldItem : MonoBehaviour {

	public Transform player; //find player object on start
	public float catchUpTime;
	public Vector3 offset;

	// Use this for initialization
	void Awake () {
		// An object named "Player" must exist when this wakes.
		player = GameObject.Find ("Player").transform;
	}
	
	// Update is called once per frame
	void LateUpdate () { //I had to invoke this in LateUpdate because the camera moves the position of the player, so this hijacks the camera's position even though I want it to be the raw position of the player object
		//smoothing the object and keeping the origin slightly offset so it doesn't exist inside of the player
		transform.position = Vector3.Lerp(transform.position, player.transform.position + offset, Time.deltaTime * catchUpTime);
		transform.LookAt(player.transform.position);
	}
}
