using UnityEngine;

public class CounterText : MonoBehaviour {
	public GUIText counterText;
	public string counterName;

	// Use this for initialization
	void Start () {
		counterText.text = getText();
	}
	
	// Update is called once per frame
	void Update () {
		counterText.text = getText();
	}

	/// <summary>
	/// Builds, e.g., "VideoFinished callback called 2 time(s)" from the counter named counterName.
	/// </summary>
	string getText() {
		return (
			counterName +
			" callback called " +
			ADCAdManager.Instance.GetCounter(counterName) +
			" time(s)"
		);
	}
}
