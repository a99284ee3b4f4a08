/*
 * Tests the tournament entry and level-finish menus in the SelectGame scene. They check the credit
 * text, the saved prefs and which level loads. Entry takes two calls: a SelectGameN call saves the
 * chosen game and shows its fee, and SelectedGame then charges that fee. The credit text changes
 * at once, but the saved Credit value is only checked after the next frame.
 */
using UnityEngine;
using Xunit;

public class MenuTests : EngineTest
{
	/// <summary>
	/// One frame runs after the load so the scene's components have started before the menu object
	/// is looked up.
	/// </summary>
	GameObject LoadMenu ()
	{
		Host.Load ("SelectGame");
		Host.Frame ();
		return GameObject.Find ("Menu");
	}

	[Fact]
	public void TourEntryTakesTheFeeAndLoadsTheLevel ()
	{
		PlayerPrefs.SetInt ("EntryGame1", 30);
		GameObject menu = LoadMenu ();
		menu.GetComponent<PreTourEntryManager> ().SelectGame1 ();
		Assert.Equal ("30", TextOf ("EntryCoinRequired"));
		Assert.Equal (1, PlayerPrefs.GetInt ("isTourGame"));
		Assert.Equal (1, PlayerPrefs.GetInt ("CurGame"));

		menu.GetComponent<TourEntryManager> ().SelectedGame ();
		// No Credit was saved, so 70 is the 30 fee taken from the starting 100 that the
		// finish-menu test also expects.
		Assert.Equal ("70", TextOf ("Credit"));
		Host.Frame ();
		Assert.Equal (70, PlayerPrefs.GetInt ("Credit"));
		Assert.Equal (1, PlayerPrefs.GetInt ("GunPower"));
		Assert.Equal ("Level 01", Application.loadedLevelName);
	}

	[Fact]
	public void TourEntryRules ()
	{
		PlayerPrefs.SetInt ("Credit", 10);
		PlayerPrefs.SetInt ("EntryGame2", 30);
		GameObject menu = LoadMenu ();
		menu.GetComponent<PreTourEntryManager> ().SelectGame2 ();
		// 10 credits do not cover the 30 fee, so entry is refused: credit stays 10 and the scene
		// stays SelectGame.
		Assert.Contains ("Out of Coin", Log (menu.GetComponent<TourEntryManager> ().SelectedGame));
		Host.Frame ();
		Assert.Equal (10, PlayerPrefs.GetInt ("Credit"));
		Assert.Equal ("SelectGame", Application.loadedLevelName);

		// Game 6 has no EntryGame6 fee saved, so the same 10 credits are expected to pass, and
		// entering game 6 sets gun power to 5.
		PlayerPrefs.SetInt ("CurGame", 6);
		PlayerPrefs.SetInt ("GunPower", 1);
		menu.GetComponent<TourEntryManager> ().SelectedGame ();
		Host.Frame ();
		Assert.Equal (5, PlayerPrefs.GetInt ("GunPower"));
		Assert.Equal ("Level 06", Application.loadedLevelName);
	}

	[Fact]
	public void LevelFinishMenuGivesFirstCreditsAndRestarts ()
	{
		PlayerPrefs.SetInt ("EntryGame3", 25);
		LevelFinishManager finish = LoadMenu ().GetComponent<LevelFinishManager> ();
		Assert.Equal ("100", TextOf ("Credit"));

		PlayerPrefs.SetInt ("CurGame", 3);
		finish.Restart ();
		// 100 credits less the 25 fee for game 3 gives 75. The saved value only follows after a
		// frame.
		Assert.Equal ("75", TextOf ("Credit"));
		Host.Frame ();
		Assert.Equal (75, PlayerPrefs.GetInt ("Credit"));
		Assert.Equal ("Level 03", Application.loadedLevelName);
	}

	[Fact]
	public void LevelFinishRestartOutOfCoin ()
	{
		PlayerPrefs.SetInt ("Credit", 20);
		PlayerPrefs.SetInt ("EntryGame3", 25);
		PlayerPrefs.SetInt ("CurGame", 3);
		LevelFinishManager finish = LoadMenu ().GetComponent<LevelFinishManager> ();
		// 20 credits are short of the 25 fee, so Restart is refused and nothing is charged or
		// loaded.
		Assert.Contains ("Out of Coin", Log (finish.Restart));
		Host.Frame ();
		Assert.Equal (20, PlayerPrefs.GetInt ("Credit"));
		Assert.Equal ("SelectGame", Application.loadedLevelName);
	}

	static LevelFinishManager BuildFinishMenu ()
	{
		// The menu gets a HUDCanvas beside it and a Message label to write to.
		Build (() => {
			Make ("HUDCanvas");
			Make ("Menu").AddComponent<LevelFinishManager> ().MessageUser = Label ("Message");
		});
		Host.Frame ();
		return GameObject.Find ("Menu").GetComponent<LevelFinishManager> ();
	}

	[Fact]
	public void LevelFinishMenuLeavesByButtonKeyAndQuit ()
	{
		BuildFinishMenu ();
		Host.Press (KeyCode.Escape);
		Host.Frame ();
		Assert.Equal ("SelectGame", Application.loadedLevelName);

		LevelFinishManager finish = BuildFinishMenu ();
		// SelectGame shows a loading message at once, and the scene change lands on the next
		// frame, after Quit has also been asked for.
		finish.SelectGame ();
		Assert.Equal ("Loading ...", TextOf ("Message"));
		finish.Quit ();
		Assert.True (Host.QuitRequested);
		Host.Frame ();
		Assert.Equal ("SelectGame", Application.loadedLevelName);
	}
}
