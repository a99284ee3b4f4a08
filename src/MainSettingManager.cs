/*
 * Settings and pause panel. It toggles its own canvas, freezes or resumes game time, and pauses
 * the main music whenever the application is paused.
 */
using UnityEngine;

public class MainSettingManager : MonoBehaviour
{
	Canvas canvas;

	bool IsAppPaused;

	AudioSource MainAudio;
	public GameObject gMainAudio;

	void Start ()
	{
		MainAudio = gMainAudio.GetComponent<AudioSource> ();

		canvas = GetComponent<Canvas> ();
	}

	public void Restart ()
	{

		Application.LoadLevel ("Level 01");
	}

	public void SelectGame ()
	{
		CloseWindow ();
		Application.LoadLevel ("SelectGame");
	}



	void Update ()
	{
		
	}


	public void CloseWindow ()
	{
		canvas.enabled = !canvas.enabled;
	}

	//Game Pause
	public void Pause ()
	{
		// Any time scale other than 0 becomes 0, and 0 becomes 1. Slow motion is not restored.
		Time.timeScale = (Time.timeScale == 0) ? (1) : (0);
	}


	public void Quit ()
	{
		Application.Quit ();
	}

	/// <summary>
	/// Both branches toggle the canvas, so its visibility flips on each pause and again on each
	/// resume.
	/// </summary>
	void OnApplicationPause (bool pauseState)
	{
		IsAppPaused = pauseState;

		if (IsAppPaused) {
			MainAudio.Pause ();
			CloseWindow ();
		} else {
			MainAudio.Play ();
			CloseWindow ();
		}
	}




}
