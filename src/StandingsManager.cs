/*
 * Button handlers for a standings canvas: load "Level 01" or "SelectGame", toggle the canvas, flip
 * the time scale, or quit.
 */
using UnityEngine;

public class StandingsManager : MonoBehaviour {

	Canvas canvas;

	// Use this for initialization
	void Start () {
		canvas = GetComponent<Canvas>();
	}
	
	public void Restart()
	{
		// Unlike SelectGame, this leaves the canvas as it is.
		Application.LoadLevel ("Level 01");
	}

	public void SelectGame()
	{
		CloseWindow ();
		Application.LoadLevel ("SelectGame");
	}

	// Update is called once per frame
	void Update () {
	}

	public void CloseWindow()
	{
		canvas.enabled = !canvas.enabled;
	}

	public void Pause()
	{
		Time.timeScale = ( Time.timeScale == 0) ? 1 : 0;
	}

	public void Quit()
	{
		Application.Quit ();	
	}
}
