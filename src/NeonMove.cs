/*
 * Fades a UI Image toward endCol while drifting its pivot, then destroys itself moveSpeed plus
 * five seconds after Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class NeonMove : MonoBehaviour {

	public Color endCol;
	Color currentCol;

	public float moveSpeed;
	public float moveDistance;

	// Use this for initialization
	void Start () {
		Invoke ("Kill", moveSpeed + 5f);
	}
	
	// Update is called once per frame
	void Update () {
		gameObject.GetComponent<Image>().color = Color.Lerp (gameObject.GetComponent<Image>().color, endCol, Time.deltaTime * moveSpeed);

		// Pivot y moves a hundred times faster than x moves the other way.
		gameObject.GetComponent<RectTransform> ().pivot += new Vector2 (-moveDistance, moveDistance * 100) * (Time.deltaTime * moveSpeed);
	
	}

	void Kill () {
		Destroy (gameObject);
	}

}
