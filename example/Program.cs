using System;
using CompleteProject;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays one tour round on the engine stand-in: the menu, game 1, the result screen.
/// </summary>
public static class Program
{
	public static void Main ()
	{
		// The tournament data a server hands the game, saved as the game's own data.
		PlayerPrefs.SetInt ("EntryGame1", 30);
		PlayerPrefs.SetString ("fbid", "1001");
		PlayerPrefs.SetString ("fbname", "Example Player");

		Scenes.Register ();
		Host.Load ("SelectGame");
		Host.Frame ();
		Show ("Credit");
		GameObject menu = GameObject.Find ("Menu");
		menu.GetComponent<PreTourEntryManager> ().SelectGame1 ();
		Show ("EntryCoinRequired");
		menu.GetComponent<TourEntryManager> ().SelectedGame ();
		Show ("Credit");
		Host.Frame ();
		Console.WriteLine ("Loaded: " + Application.loadedLevelName);

		Host.SetAxis ("Vertical", 1f);
		Host.Frames (10);
		Host.SetAxis ("Vertical", 0f);
		Host.SetAxis ("VerticalFire", 1f);
		GameObject enemy = GameObject.FindGameObjectWithTag ("Enemy");
		for (int i = 0; i < 500 && enemy.GetComponent<EnemyHealth> ().currentHealth > 0; i++)
			Host.Frame ();
		Host.SetAxis ("VerticalFire", 0f);
		enemy.SendMessage ("StartSinking");
		Host.Frame ();
		Show ("TimerText");
		Show ("ScoreText");

		for (int i = 0; i < 1000 && Application.loadedLevelName != Scenes.ResultScene; i++)
			Host.Frame ();
		Console.WriteLine ("Loaded: " + Application.loadedLevelName);
		Host.Frames (100);
		foreach (string name in new [] { "Title", "Credit", "RankTitle", "rank", "CurRecord", "MenuText", "standing0", "standingscore0", "Record0", "Record1", "Record2", "Record3", "Record4" })
			Show (name);
	}

	static void Show (string name)
	{
		Console.WriteLine (name + ": " + GameObject.Find (name).GetComponent<Text> ().text);
	}
}
