using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class VolumeHandler : MonoBehaviour {

	// Use this for initialization
	void Start () {
		//No UI is present on title screen
		if (GameObject.Find ("EffectsSlider")) {
		    Slider effectsSlider = GameObject.Find("EffectsSlider").GetComponent<Slider>();
		    // Hooked up only if the slider exists at Start; a slider created later is not
		    // connected.
		    effectsSlider.onValueChanged.AddListener(SetVolume);
		}
	}

	/**
		Set the volume of the sound effects
	*/
	void SetVolume(float volume) {
		// The slider value goes straight into AudioSource.volume, which uses a 0–1 range.
		GetComponent<AudioSource>().volume = volume;
	}

	/** So we don't get exceptions if scene changes destroys the game object while 
		the slider still exists */
	void OnDestroy() {
		if (GameObject.Find ("EffectsSlider")) {
		    Slider effectsSlider = GameObject.Find("EffectsSlider").GetComponent<Slider>();
		    effectsSlider.onValueChanged.RemoveListener(SetVolume);
		}
	}
}
