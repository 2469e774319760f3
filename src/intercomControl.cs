/*
 * Plays the player's walkman track on this object's AudioSource: Start copies the walkman's clip,
 * its playback time and the volume captured in Awake, so the intercom picks up where the walkman
 * is.
 */
using UnityEngine;

public class intercomControl : MonoBehaviour {

    public AudioSource intercom;
    AudioSource walkman;
    float volume;

    void Awake()
    {
        intercom = GetComponent<AudioSource>();
        walkman =  GameObject.Find("Player").transform.Find("Walkman").gameObject.GetComponent<AudioSource>();
        volume = GameObject.Find("Player").transform.Find("Walkman").gameObject.GetComponent<walkman>().volume;
    }

	// Use this for initialization
	void Start ()
    {
        PlayCom();
	}

    public void PlayCom()
    {
        intercom.clip = walkman.clip;
        intercom.time = walkman.time;
        intercom.volume = volume;
        intercom.Play();
    }
}
