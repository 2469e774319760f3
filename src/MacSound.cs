/*
 * Plays a burst of random clips through the child Sound source each time PlaySound is called.
 */
using UnityEngine;
using System.Collections;

public class MacSound : MonoBehaviour {

	public AudioClip[] mySounds;
	AudioSource mySource;

	public int timesToPlay = 8;

	void Awake() {
		mySource = transform.Find ("Sound").GetComponent<AudioSource> ();
	}

	public void PlaySound () {
		StartCoroutine (PlayRandomSound (timesToPlay));
	}

	IEnumerator PlayRandomSound (int times) {
		for (int i = 0; i < times; i++) {
			mySource.Stop ();

			int clipToPlay = Random.Range (0, mySounds.Length);

			mySource.clip = mySounds [clipToPlay];
			mySource.Play ();

			// The next clip stops this one after a third of its length; only the last plays fully.
			yield return new WaitForSeconds(mySounds[clipToPlay].length * 0.33f);
		}
	}
}
