/*
 * Toggles a menu canvas together with a pause that flips Time.timeScale between 0 and 1. Escape,
 * the buttons, or the app going to the background all trigger it, and backgrounding also pauses
 * the music.
 */
using UnityEngine;

public class SettingManager : MonoBehaviour {
	Canvas canvas;
	bool IsAppPaused;
	public GameObject gMainAudio;
	AudioSource MainAudio;

	// Use this for initialization
	void Start () {
		MainAudio = gMainAudio.GetComponent<AudioSource>();
		canvas = GetComponent<Canvas>();
	}

	public void Restart()
	{
		// Toggling back first means a paused game resumes before the scene loads.
		CloseWindow ();
		Application.LoadLevel ("Level 01");
	}

	public void SelectGame()
	{
		CloseWindow ();
		Application.LoadLevel ("SelectGame");
	}

	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			canvas.enabled = !canvas.enabled;
			Pause ();
		}
	}

	public void OpenWindow()
	{
		canvas.enabled = !canvas.enabled;
		Pause ();
	}

	public void CloseWindow()
	{
		canvas.enabled = !canvas.enabled;
		Pause ();
	}

	public void Pause()
	{
		Time.timeScale = ( Time.timeScale == 0) ? 1 : 0;
	}

	public void Quit()
	{
		Application.Quit ();	
	}

	void OnApplicationPause(bool pauseState)
	{
		IsAppPaused = pauseState;
		if (IsAppPaused) {
			MainAudio.Pause();
			OpenWindow();
		} else {
			MainAudio.Play ();
			CloseWindow();
		}
	}
}
