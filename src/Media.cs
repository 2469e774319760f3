/*
 * Holds painting sprites and audio clips set in the Inspector.
 */
using UnityEngine;

public class Media : MonoBehaviour {

	public Sprite[] paintings;

	public AudioClip[] sounds;
}
