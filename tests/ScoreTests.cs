/*
 * Tests the countdown board, the result screen, score uploads and the global standings. Almost
 * everything passes through PlayerPrefs: a test saves keys, loads or builds the screen, and reads
 * back the texts or keys. Times are stored as hundredths of a second, and score strings are six
 * digits. The screens show those six digits in pairs, so "012345" reads "01:23:45" and 6530 reads
 * "01:05:30". Countdowns follow real time, so they are awaited by wall clock and not by frames.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScoreTests : EngineTest
{
	static CountDownManager BuildCountDown ()
	{
		CountDownManager countDown = null;
		Build (() => {
			countDown = Make ("CountDown").AddComponent<CountDownManager> ();
			// GetFields returns every public field, and each one gets a Label named after it.
			// Every public field of CountDownManager must therefore accept a Text.
			foreach (FieldInfo field in typeof(CountDownManager).GetFields ())
				field.SetValue (countDown, Label (field.Name));
		});
		return countDown;
	}

	static void SaveEndTimes (string game1)
	{
		PlayerPrefs.SetString ("game1endtime", game1);
		// Games 2 to 6 get a fixed two hours, so their text shows the first tick as 01:59:59.
		for (int game = 2; game <= 6; game++)
			PlayerPrefs.SetString ("game" + game + "endtime", "02:00:00");
	}

	[Fact]
	public void CountdownsTickOnceASecondWithLeadersAndLeadScores ()
	{
		SaveEndTimes ("01:30:05");
		PlayerPrefs.SetString ("fbname1", "Ann");
		PlayerPrefs.SetString ("game1leadscore", "012345");
		CountDownManager countDown = BuildCountDown ();
		UntilWallClock (() => countDown.Game1CountDownText.text != "");
		// The first shown value is already one second below the saved end time.
		Assert.Equal ("01:30:04", countDown.Game1CountDownText.text);
		Assert.Equal ("01:59:59", countDown.Game2CountDownText.text);
		Assert.Equal ("Ann", countDown.fbname1.text);
		Assert.Equal ("01:23:45", countDown.game1leadscore.text);
		UntilWallClock (() => countDown.Game1CountDownText.text == "01:30:03");
	}

	[Fact]
	public void CountdownReloadsTheMenuOnlyAtZero ()
	{
		SaveEndTimes ("01:00:01");
		CountDownManager countDown = BuildCountDown ();
		UntilWallClock (() => countDown.Game1CountDownText.text != "");
		Assert.Equal ("01:00:00", countDown.Game1CountDownText.text);
		// One hour left is not zero, so the scene stays as it is.
		Assert.Equal ("Test", Application.loadedLevelName);

		SaveEndTimes ("00:00:01");
		BuildCountDown ();
		// One second left reaches zero, and the menu scene is loaded.
		UntilWallClock (() => Application.loadedLevelName == "SelectGame");
	}

	[Fact]
	public void ScoresTooShortForTheClockFormatThrow ()
	{
		PlayerPrefs.SetString ("game1leadscore", "12");
		BuildCountDown ();
		// A score with fewer than six digits cannot be split into three pairs, so the frame
		// throws.
		Assert.Throws<ArgumentOutOfRangeException> (() => Host.Frame ());

		SaveStandings ();
		PlayerPrefs.SetString ("standingscore4", "123");
		Host.Load (Scenes.ResultScene);
		Assert.Throws<ArgumentOutOfRangeException> (() => Host.Frame ());
	}

	[Fact]
	public void ResultScreenOfAFirstRunShowsTheMissingStandingsAsZero ()
	{
		PlayerPrefs.SetInt ("CurGame", 1);
		PlayerPrefs.SetString ("standingscore0", "012345");
		Host.Load (Scenes.ResultScene);
		Host.Frame ();
		Assert.Equal ("01:23:45", TextOf ("standingscore0"));
		// Standings and records never saved show as zeros.
		Assert.Equal ("00:00:00", TextOf ("standingscore1"));
		Assert.Equal ("00:00:00", TextOf ("Record0"));
		Assert.Equal ("AIR FORCE ATTACK", TextOf ("Title"));
	}

	static void SaveStandings ()
	{
		for (int i = 0; i < 10; i++) {
			PlayerPrefs.SetString ("standing" + i, "P" + i);
			PlayerPrefs.SetString ("standingscore" + i, "012345");
		}
	}

	static void SaveRound (int game, string status, int tourGame)
	{
		SaveStandings ();
		// The records are saved out of order so the test can see the screen sort them.
		float[] records = { 300f, 100f, 500f, 200f, 400f };
		for (int i = 0; i < 5; i++)
			PlayerPrefs.SetFloat ("Record" + (i + 1), records [i]);
		PlayerPrefs.SetInt ("CurGame", game);
		PlayerPrefs.SetString ("CurGameStatus", status);
		PlayerPrefs.SetInt ("isTourGame", tourGame);
		// 6530 hundredths is 65.30 s, shown as 01:05:30.
		PlayerPrefs.SetFloat ("game" + game + "score", 6530f);
		Host.Load (Scenes.ResultScene);
		Host.Frame ();
	}

	[Fact]
	public void ResultScreenShowsAWonTourGame ()
	{
		PlayerPrefs.SetString ("rank", "2");
		SaveRound (1, "WIN", 1);
		Assert.Equal ("P0", TextOf ("standing0"));
		Assert.Equal ("01:23:45", TextOf ("standingscore9"));
		// For game 1 the records show shortest first: 100, 200 … 500 hundredths.
		Assert.Equal ("00:01:00", TextOf ("Record0"));
		Assert.Equal ("00:02:00", TextOf ("Record1"));
		Assert.Equal ("00:05:00", TextOf ("Record4"));
		Assert.Equal ("AIR FORCE ATTACK", TextOf ("Title"));
		Assert.Equal ("01:05:30", TextOf ("CurRecord"));
		Assert.Equal ("Rank:", TextOf ("RankTitle"));
		// The saved rank is counted from zero and shown counted from one.
		Assert.Equal ("3", TextOf ("rank"));
		Assert.Equal ("NEXT", TextOf ("MenuText"));
		Assert.Null (GameObject.Find ("FailTitle"));
	}

	[Fact]
	public void ResultRecordsAreReversedForGame3 ()
	{
		PlayerPrefs.SetString ("rank", "0");
		SaveRound (3, "WIN", 1);
		// Game 3 lists the same records longest first.
		Assert.Equal ("00:05:00", TextOf ("Record0"));
		Assert.Equal ("00:01:00", TextOf ("Record4"));
		Assert.Equal ("MINE FALL", TextOf ("Title"));
		Assert.Equal ("1", TextOf ("rank"));
	}

	[Fact]
	public void ResultScreenCountsTheCoinRewardOfAWonFreeGame ()
	{
		PlayerPrefs.SetInt ("Credit", 100);
		PlayerPrefs.SetInt ("PrizeMainGame2", 5);
		SaveRound (2, "WIN", 0);
		Assert.Equal ("Coin Reward:", TextOf ("RankTitle"));
		Assert.Equal ("5", TextOf ("rank"));
		// The reward counts down into the credit one coin at a time until rank reads 0 and Credit
		// reads 105. After that the value holds and the sound stops.
		Until (() => TextOf ("Credit") == "105");
		Assert.Equal ("0", TextOf ("rank"));
		Assert.Equal (105, PlayerPrefs.GetInt ("Credit"));
		Host.Frames (10);
		Assert.Equal ("105", TextOf ("Credit"));
		Assert.False (GameObject.Find ("ResultManager").GetComponent<AudioSource> ().isPlaying);
	}

	[Fact]
	public void ResultScreenDoesNotCountAZeroReward ()
	{
		PlayerPrefs.SetInt ("Credit", 100);
		SaveRound (2, "WIN", 0);
		Host.Frames (100);
		// With no prize saved there is nothing to count, so the credit stays 100.
		Assert.Equal ("100", TextOf ("Credit"));
		Assert.Equal ("0", TextOf ("rank"));
		Assert.False (GameObject.Find ("ResultManager").GetComponent<AudioSource> ().isPlaying);
	}

	[Fact]
	public void ResultScreenOfALostGameOffersTheMenu ()
	{
		SaveRound (1, "FAIL", 1);
		Assert.Equal ("MENU", TextOf ("MenuText"));
		Assert.Null (GameObject.Find ("FinalTimeTitle"));
		Assert.Null (GameObject.Find ("RankTitle"));
		Assert.NotNull (GameObject.Find ("FailTitle"));
	}

	static void Upload (string fbid, string fbname, int game, float score, string status, int tourGame)
	{
		PlayerPrefs.SetString ("fbid", fbid);
		PlayerPrefs.SetString ("fbname", fbname);
		PlayerPrefs.SetInt ("CurGame", game);
		PlayerPrefs.SetFloat ("game" + game + "score", score);
		PlayerPrefs.SetString ("CurGameStatus", status);
		PlayerPrefs.SetInt ("isTourGame", tourGame);
		GameObject upload = null;
		Build (() => {
			upload = Make ("UploadResult");
			upload.AddComponent<UploadResultManager> ();
			// Built inactive and switched on only after all the prefs are saved. Three frames then
			// give the server's answer time to arrive.
			upload.SetActive (false);
		});
		upload.SetActive (true);
		Host.Frames (3);
	}

	[Fact]
	public void UploadSavesTheAnsweredStandingsRankAndWins ()
	{
		PointScoreServer (true);
		Upload ("1", "Ann", 1, 6530f, "WIN", 1);
		Assert.Equal ("Ann", PlayerPrefs.GetString ("standing0"));
		// 65.30 s is saved as the digit string 010530.
		Assert.Equal ("010530", PlayerPrefs.GetString ("standingscore0"));
		Assert.Equal ("0", PlayerPrefs.GetString ("rank"));
		Assert.Equal ("1", PlayerPrefs.GetString ("win1"));

		Upload ("2", "Bob", 1, 5000f, "WIN", 1);
		// 50.00 s beats 65.30 s, so Bob takes first place and Ann moves to second.
		Assert.Equal ("Bob", PlayerPrefs.GetString ("standing0"));
		Assert.Equal ("005000", PlayerPrefs.GetString ("standingscore0"));
		Assert.Equal ("Ann", PlayerPrefs.GetString ("standing1"));
		Assert.Equal ("0", PlayerPrefs.GetString ("rank"));
	}

	[Fact]
	public void UploadCountsAWinOnlyForAWonTourGame ()
	{
		PointScoreServer (true);
		Upload ("1", "Ann", 2, 6530f, "WIN", 0);
		// A win counts only when the game was a won tournament game; a free win and a tournament
		// loss both leave 0.
		Assert.Equal ("0", PlayerPrefs.GetString ("win2"));
		Upload ("1", "Ann", 2, 6530f, "FAIL", 1);
		Assert.Equal ("0", PlayerPrefs.GetString ("win2"));
		Upload ("1", "Ann", 2, 6530f, "WIN", 1);
		Assert.Equal ("1", PlayerPrefs.GetString ("win2"));
	}

	static void BuildGlobalStandings ()
	{
		Build (() => {
			Transform canvas = Make ("StandingsCanvas").transform;
			for (int i = 0; i < 10; i++) {
				Label ("standing" + i, canvas).text = "old";
				Label ("standingscore" + i, canvas).text = "old";
			}
			Make ("Global").AddComponent<GlobalStandingsManager> ();
		});
		Host.Frames (3);
	}

	[Fact]
	public void GlobalStandingsShowTheServersLeaders ()
	{
		PointScoreServer (true);
		Upload ("2", "Bob", 1, 5000f, "WIN", 1);
		Upload ("1", "Ann", 1, 6530f, "WIN", 1);
		Upload ("1", "Ann", 4, 6530f, "WIN", 1);
		BuildGlobalStandings ();
		Assert.Equal ("Ann", TextOf ("standing0"));
		// Standing scores here are win counts. Ann has two wins, in games 1 and 4, and Bob has
		// one.
		Assert.Equal ("2", TextOf ("standingscore0"));
		Assert.Equal ("Bob", TextOf ("standing1"));
		Assert.Equal ("1", TextOf ("standingscore1"));
	}

	[Fact]
	public void AFailedStandingsRequestLeavesTheTexts ()
	{
		PointScoreServer (false);
		BuildGlobalStandings ();
		// A failed request leaves the "old" texts in place.
		Assert.Equal ("old", TextOf ("standing0"));
		Assert.Equal ("old", TextOf ("standingscore9"));
	}
}
