using UnityEngine;

public class NativeInterfaceHandler : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update() {
		// Escape is what the Android back button reports; the app quits.
		if (Input.GetKeyDown(KeyCode.Escape)) {
		    Debug.Log ("BACK BUTTON PRESSED");
			Application.Quit();
		}
	}
}
