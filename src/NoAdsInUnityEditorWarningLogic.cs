using UnityEngine;

public class NoAdsInUnityEditorWarningLogic : MonoBehaviour {
	public bool displayWarningText = false;
	
	// Use this for initialization
	void Awake () {
	}

	// Use this for initialization
	void Start () {

		if (displayWarningText) {
			// Needs a GUIText on this object whenever the flag is set.
			gameObject.GetComponent<GUIText>().color = Color.red;
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
}
