using UnityEngine;

public class InstructionDummy : MonoBehaviour {
	
	// Update is called once per frame
	void Update () {
		// Any Interact press loads "Test". A MenuNav component must be on this object.
		if (Input.GetButtonDown("Interact")) {
			gameObject.GetComponent<MenuNav>().LoadWhatever("Test");
		}
	}
}
