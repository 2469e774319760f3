using UnityEngine;

public class KeyCard : MonoBehaviour {

	public GameObject placardObject;
	public int highestNumber = 1000;
	public int buffer = 16; //how close to the limit the numbers can be
	public int keyNumber;

	// Use this for initialization
	void Start () {
		// The upper bound is exclusive, so the defaults give 17 to 983.
		keyNumber = Random.Range(1 + buffer, highestNumber - buffer);
		placardObject.GetComponent<placardNumbers> ().numString = keyNumber.ToString();
		placardObject.GetComponent<placardNumbers> ().SetNumbers ();
	}
}
