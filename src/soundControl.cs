/*
 * Plays one randomly chosen clip from the Player object's Media sounds at random intervals: first
 * within maxWaitTime of start, then every minWaitTime to maxWaitTime. SomeonesHere stops playback
 * and restarts the wait.
 */
using UnityEngine;

public class soundControl : MonoBehaviour {

    public AudioSource mySource;
    public AudioClip[] myClips;
    public AudioClip myClip;

    public float minWaitTime;
    public float maxWaitTime;
    


	void Awake () {
        mySource = GetComponent<AudioSource>();
        myClips = GameObject.Find("Player").GetComponent<Media>().sounds;
        minWaitTime = 2f;
        maxWaitTime = 20f;
        if (myClips.Length > 0) {
            myClip = myClips[Random.Range(0, myClips.Length)];
            // Adding the clip length stops a replay from starting before the clip has finished.
            // For example, a 5 s clip gives waits of 7 to 20 s.
            minWaitTime += myClip.length;
            maxWaitTime = Mathf.Max(maxWaitTime, minWaitTime);
            
            
        }

        mySource.clip = myClip;
       
	}
    void Start()
    {
        Invoke("WaitThenPlay", Random.Range(0f, maxWaitTime));

    }
	
	void WaitThenPlay()
    {
        mySource.Play();
        Invoke("WaitThenPlay", Random.Range(minWaitTime, maxWaitTime));
    }
    public void SomeonesHere()
    {
        CancelInvoke("WaitThenPlay");
        mySource.Stop();
        Invoke("WaitThenPlay", Random.Range(minWaitTime, maxWaitTime));
    }
}
