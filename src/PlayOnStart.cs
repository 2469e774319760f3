using UnityEngine;

public class PlayOnStart : MonoBehaviour {

	// Use this for initialization
	void Start () {
		gameObject.GetComponent<AudioSource> ().Play ();
	}
}
