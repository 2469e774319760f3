/*
 * Plays clips in order from a random starting track, wrapping at the end, and schedules each next
 * track after the current clip's length. Every track change also calls PlayCom on each object that
 * has both an AudioSource and an intercomControl.
 */
using UnityEngine;

public class walkman : MonoBehaviour {

    public int currentClip;
    public AudioClip[] clips;
    private AudioSource thisWalkman;
    public float volume; 
   
    
    
    void Awake()
    {
        thisWalkman = GetComponent<AudioSource>();
        // clips must not be empty. The int Random.Range excludes clips.Length, so the index is
        // valid.
        currentClip = Random.Range(0, clips.Length);
    }

    void Start()
    {
        thisWalkman.Stop();
        thisWalkman.clip = clips[currentClip];
        UpdateAllComs();
        Invoke("PlayNextTrack", clips[currentClip].length);
    }


    
    void UpdateAllComs()
    {
        AudioSource[] found = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
            
        thisWalkman.Play();
        foreach (AudioSource sauce in found)
        {
            if (sauce.gameObject.GetComponent<intercomControl>() != null) {
                sauce.gameObject.GetComponent<intercomControl>().PlayCom();
            }


        }
         
    }

    void PlayNextTrack()
    {
        thisWalkman.Stop();
        currentClip++;
        if (currentClip == clips.Length)
        {
            currentClip = 0;
        }
        thisWalkman.clip = clips[currentClip];
        UpdateAllComs();
        Invoke("PlayNextTrack", clips[currentClip].length);
    }
}
