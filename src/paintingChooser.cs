/*
 * On Start, shows a random sprite from the Player's Media paintings on the child Image, then calls
 * frameMaker.UpdatePainting; Awake fetches the array beforehand.
 */
using UnityEngine;

public class paintingChooser : MonoBehaviour {

    public Sprite[] paintings;
    public GameObject player;

    void Awake()
    {
        player = GameObject.Find("Player");
        paintings = player.GetComponent<Media>().paintings;
    }

    // Use this for initialization
    void Start ()
    {
        transform.Find("Image").GetComponent<SpriteRenderer>().sprite = 
            paintings[Random.Range(0, paintings.Length)];
        GetComponent<frameMaker>().UpdatePainting();
    }
}
