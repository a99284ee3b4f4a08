/*
 * Fills a results screen from PlayerPrefs when the scene starts. Start copies ten tournament
 * standings into named Text children of "TournamentStandines". It then sorts five saved records,
 * writes them as mm:ss:cc clocks, sets the game title through UpdateTitle and branches on
 * "CurGameStatus". On "WIN" it shows either the tournament rank or a coin reward, plus the
 * finishing time; on "FAIL" it hides the time and rank titles. A coin reward runs ShowNewCredit,
 * which saves the new credit total and sets ShowCoinCounting. FixedUpdate then moves the shown
 * credit up and the remaining reward down by one per physics step.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ResultManager : MonoBehaviour {

	/// <summary>
	/// Scratch values reused by every time conversion in Start, where times are held in hundredths
	/// of a second.
	/// </summary>
	int seconds;
	int minutes;
	int miniseconds;
	/// <summary>
	/// Game number 1 to 6 read from "CurGame"; it picks the title, the prize key and the score key,
	/// and for game 3 it also sets the record order.
	/// </summary>
	int nCurGame;
	string sCurRecord;
	Text StandRecord;
	Text MenuText;
	Text HeaderText;
	/// <summary>
	/// Five saved records in hundredths of a second; a missing key leaves 0, which formats as
	/// 00:00:00.
	/// </summary>
	float[] Record = new float[5];
	string[] ActRecord = new string[5];

	/// <summary>
	/// Finishing time of the current game in hundredths of a second; stays 0 if "CurGame" is
	/// missing or outside 1 to 6.
	/// </summary>
	float dCurRecord;

	/// <summary>
	/// Ten standings names and ten times, read from PlayerPrefs keys standing0..9 and
	/// standingscore0..9. A time with no stored key shows as "00:00:00".
	/// </summary>
	string[] standing = new string[10];
	string[] standingscore = { "000000", "000000", "000000", "000000", "000000", "000000", "000000", "000000", "000000", "000000" };
	/// <summary>
	/// Set by ShowNewCredit only when the reward is positive; while it is true FixedUpdate advances
	/// the counting display, and FixedUpdate clears it once the target is reached.
	/// </summary>
	bool ShowCoinCounting;
	float fTime;
	/// <summary>
	/// Credit before the reward; counting stops when nTmpCredit equals BeforeCredit + TotalReward.
	/// </summary>
	int BeforeCredit;
	int nTmpCredit;
	int nTmpReduceReward;
	
	/// <summary>
	/// Positions in textValue of the Texts named "Credit" and "rank", found by ShowNewCredit; each
	/// stays 0 if no name matches.
	/// </summary>
	int CreditTextIndex;
	int RewardTextIndex;
	GameObject canvas;
	/// <summary>
	/// Texts under "HUDCanvas", gathered by ShowNewCredit before counting starts; UpdateTitle uses
	/// a local array of the same name instead.
	/// </summary>
	Text[] textValue;

	int TotalReward;

	AudioSource GetCreditSound;

	// Use this for initialization
	void Start () {
		HeaderText = GetComponent<Text>();
		// This AudioSource plays during the coin count and is stopped by FixedUpdate.
		GetCreditSound = GetComponent<AudioSource>();
		
		//first page
		if (PlayerPrefs.HasKey("standing0"))
		{
			standing[0] = PlayerPrefs.GetString("standing0");
		}

		if (PlayerPrefs.HasKey("standing1"))
		{
			standing[1] = PlayerPrefs.GetString("standing1");

		}

		if (PlayerPrefs.HasKey("standing2"))
		{
			standing[2] = PlayerPrefs.GetString("standing2");
		}

		if (PlayerPrefs.HasKey("standing3"))
		{
			standing[3] = PlayerPrefs.GetString("standing3");
		}

		if (PlayerPrefs.HasKey("standing4"))
		{
			standing[4] = PlayerPrefs.GetString("standing4");
		}

		if (PlayerPrefs.HasKey("standing5"))
		{
			standing[5] = PlayerPrefs.GetString("standing5");

		}

		if (PlayerPrefs.HasKey("standing6"))
		{
			standing[6] = PlayerPrefs.GetString("standing6");
		}

		if (PlayerPrefs.HasKey("standing7"))
		{
			standing[7] = PlayerPrefs.GetString("standing7");
		}

		if (PlayerPrefs.HasKey("standing8"))
		{
			standing[8] = PlayerPrefs.GetString("standing8");
		}

		if (PlayerPrefs.HasKey("standing9"))
		{
			standing[9] = PlayerPrefs.GetString("standing9");
		}

		if (PlayerPrefs.HasKey("standingscore0"))
		{
			standingscore[0] = PlayerPrefs.GetString("standingscore0");

		}

		if (PlayerPrefs.HasKey("standingscore1"))
		{
			standingscore[1] = PlayerPrefs.GetString("standingscore1");

		}

		if (PlayerPrefs.HasKey("standingscore2"))
		{
			standingscore[2] = PlayerPrefs.GetString("standingscore2");
		}

		if (PlayerPrefs.HasKey("standingscore3"))
		{
			standingscore[3] = PlayerPrefs.GetString("standingscore3");
		}

		if (PlayerPrefs.HasKey("standingscore4"))
		{
			standingscore[4] = PlayerPrefs.GetString("standingscore4");
		}

		if (PlayerPrefs.HasKey("standingscore5"))
		{
			standingscore[5] = PlayerPrefs.GetString("standingscore5");

		}

		if (PlayerPrefs.HasKey("standingscore6"))
		{
			standingscore[6] = PlayerPrefs.GetString("standingscore6");
		}

		if (PlayerPrefs.HasKey("standingscore7"))
		{
			standingscore[7] = PlayerPrefs.GetString("standingscore7");
		}

		if (PlayerPrefs.HasKey("standingscore8"))
		{
			standingscore[8] = PlayerPrefs.GetString("standingscore8");
		}
		
		if (PlayerPrefs.HasKey("standingscore9"))
		{
			standingscore[9] = PlayerPrefs.GetString("standingscore9");
		}

		// The name must match the scene object exactly; if Find returns null, the next line
		// throws.
		GameObject TournamentStandings = GameObject.Find("TournamentStandines");
		Text[] tStandingValue = TournamentStandings.GetComponentsInChildren<Text>();
		// Each Text is matched by name, and a Text can match only one of the twenty names; Texts
		// with any other name keep their text.
		for (int i=0;i<tStandingValue.Length;i++)
		{
			if (tStandingValue[i].name == "standing0") {
				tStandingValue[i].text = standing [0];
			}
			if (tStandingValue[i].name == "standing1") {
				tStandingValue[i].text = standing [1];
			}
			if (tStandingValue[i].name == "standing2") {
				tStandingValue[i].text = standing [2];
			}
			if (tStandingValue[i].name == "standing3") {
				tStandingValue[i].text = standing [3];
			}
			if (tStandingValue[i].name == "standing4") {
				tStandingValue[i].text = standing [4];
			}
			if (tStandingValue[i].name == "standing5") {
				tStandingValue[i].text = standing [5];
			}
			if (tStandingValue[i].name == "standing6") {
				tStandingValue[i].text = standing [6];
			}
			if (tStandingValue[i].name == "standing7") {
				tStandingValue[i].text = standing [7];
			}
			if (tStandingValue[i].name == "standing8") {
				tStandingValue[i].text = standing [8];
			}
			if (tStandingValue[i].name == "standing9") {
				tStandingValue[i].text = standing [9];
			}
			// Two inserts turn a digit string into a clock: "012345" becomes "01:23:45". A stored
			// value must hold at least 4 characters, or Insert throws.
			if (tStandingValue[i].name == "standingscore0") {
				standingscore [0]= standingscore [0].Insert (2, ":");
				tStandingValue[i].text = standingscore[0].Insert (5, ":");
			}
			if (tStandingValue[i].name == "standingscore1") {
				standingscore [1]= standingscore [1].Insert (2, ":");
				tStandingValue[i].text = standingscore[1].Insert (5, ":");
			}
			if (tStandingValue[i].name == "standingscore2") {
				standingscore [2]= standingscore [2].Insert (2, ":");
				tStandingValue[i].text = standingscore[2].Insert (5, ":");
			}
			if (tStandingValue[i].name == "standingscore3") {
				standingscore [3]= standingscore [3].Insert (2, ":");
				tStandingValue[i].text = standingscore[3].Insert (5, ":");
			}
			if (tStandingValue[i].name == "standingscore4") {
				standingscore [4]= standingscore [4].Insert (2, ":");
				tStandingValue[i].text = standingscore[4].Insert (5, ":");
			}
			if (tStandingValue[i].name == "standingscore5") {
				standingscore [5]= standingscore [5].Insert (2, ":");
				tStandingValue[i].text = standingscore[5].Insert (5, ":");
			}
			if (tStandingValue[i].name == "standingscore6") {
				standingscore [6]= standingscore [6].Insert (2, ":");
				tStandingValue[i].text = standingscore[6].Insert (5, ":");
			}
			if (tStandingValue[i].name == "standingscore7") {
				standingscore [7]= standingscore [7].Insert (2, ":");
				tStandingValue[i].text = standingscore[7].Insert (5, ":");
			}
			if (tStandingValue[i].name == "standingscore8") {
				standingscore [8]= standingscore [8].Insert (2, ":");
				tStandingValue[i].text = standingscore[8].Insert (5, ":");
			}
			if (tStandingValue[i].name == "standingscore9") {
				standingscore [9]= standingscore [9].Insert (2, ":");
				tStandingValue[i].text = standingscore[9].Insert (5, ":");
			}
		}
			//second page
		if(PlayerPrefs.HasKey("Record1")) 
		{
			Record[0] = PlayerPrefs.GetFloat("Record1");
		}

		if(PlayerPrefs.HasKey("Record2")) 
		{
			Record[1] = PlayerPrefs.GetFloat("Record2");
		}

		if(PlayerPrefs.HasKey("Record3")) 
		{
			Record[2] = PlayerPrefs.GetFloat("Record3");
		}

		if(PlayerPrefs.HasKey("Record4")) 
		{
			Record[3] = PlayerPrefs.GetFloat("Record4");
		}

		if(PlayerPrefs.HasKey("Record5")) 
		{
			Record[4] = PlayerPrefs.GetFloat("Record5");
		}

		// An ascending sort puts missing records (0) first and the smallest value in Record0.
		Array.Sort(Record);

		if(PlayerPrefs.HasKey("CurGame")) 
		{
			nCurGame = PlayerPrefs.GetInt("CurGame");

			// For game 3 the order is reversed, so the largest value appears in Record0.
			if(nCurGame == 3)
				Array.Reverse(Record);
		}
		
		for (int i=0;i<Record.Length;i++)
		{
			// The cast to int happens before the division. Example: 12345 gives minutes 12345/6000
			// = 2, seconds (12345 - 12000)/100 = 3 and miniseconds 12345 - 12300 = 45, shown as
			// "02:03:45".
			minutes = (int) Record[i] / 6000;
			seconds = (int)(Record[i] - minutes*60*100);
			seconds = seconds / 100;
			miniseconds = (int) (Record[i] - (minutes*60*100 + seconds*100));
			
			ActRecord[i] = minutes.ToString("00") + ":" + seconds.ToString("00") + ":" + miniseconds.ToString("00");
		}
		
		// Each record Text is optional; an object that is not found is skipped.
		if(GameObject.Find("Record0"))
		{
			StandRecord = GameObject.Find("Record0").GetComponent<Text>();
			StandRecord.text = ActRecord[0];
		}
		
		if(GameObject.Find("Record1"))
		{
			StandRecord = GameObject.Find("Record1").GetComponent<Text>();
			StandRecord.text = ActRecord[1];
		}
		
		if(GameObject.Find("Record2"))
		{
			StandRecord = GameObject.Find("Record2").GetComponent<Text>();
			StandRecord.text = ActRecord[2];
		}
		
		if(GameObject.Find("Record3"))
		{
			StandRecord = GameObject.Find("Record3").GetComponent<Text>();
			StandRecord.text = ActRecord[3];
		}
		
		if(GameObject.Find("Record4"))
		{
			StandRecord = GameObject.Find("Record4").GetComponent<Text>();
			StandRecord.text = ActRecord[4];
		}
		
		UpdateTitle();
		
		// verificar si la misión se completó
		if(PlayerPrefs.HasKey("CurGameStatus") && "WIN"==PlayerPrefs.GetString("CurGameStatus"))
		{
			//tarea cumplida
			if(PlayerPrefs.GetInt("isTourGame") ==1)
			{
				GameObject.Find ("RankTitle").SetActive(true);
				Text tRankTitle =  GameObject.Find("RankTitle").GetComponent<Text>();
				tRankTitle.text = "Rank:";
				if(GameObject.Find("rank"))
				{
					StandRecord = GameObject.Find("rank").GetComponent<Text>();
					// The stored "rank" string is zero-based and must parse as an integer, or
					// int.Parse throws; a stored 0 shows as 1.
					StandRecord.text = (int.Parse(PlayerPrefs.GetString ("rank"))+1).ToString();
				}
			}
			else
			{
				GameObject.Find ("RankTitle").SetActive(true);
				Text tRankTitle =  GameObject.Find("RankTitle").GetComponent<Text>();
				tRankTitle.text = "Coin Reward:";

				// Stays 0 when "CurGame" is missing or outside 1 to 6; PlayerPrefs.GetInt also
				// gives 0 for an unset prize key.
				int nReward = 0;
				// calcular recompensa
				if(PlayerPrefs.HasKey("CurGame")) 
				{
					nCurGame = PlayerPrefs.GetInt("CurGame");

					switch(nCurGame) {
					case 1:
						nReward =  PlayerPrefs.GetInt("PrizeMainGame1");
						break;
					case 2:
						nReward =  PlayerPrefs.GetInt("PrizeMainGame2");
						break;
					case 3:
						nReward =  PlayerPrefs.GetInt("PrizeMainGame3");
						break;
					case 4:
						nReward =  PlayerPrefs.GetInt("PrizeMainGame4");
						break;
					case 5:
						nReward =  PlayerPrefs.GetInt("PrizeMainGame5");
						break;
					case 6:
						nReward =  PlayerPrefs.GetInt("PrizeMainGame6");
						break;
					default:
						print ("Incorrect intelligence CurGame.");
						break;
					}
				}
				
				if(GameObject.Find("rank"))
				{
					StandRecord = GameObject.Find("rank").GetComponent<Text>();
					StandRecord.text = nReward.ToString ();
				}
				// Both the target and the counting-down reward start at the full prize.
				// ShowNewCredit runs even for 0: it saves the unchanged credit and does not start
				// counting.
				TotalReward = nReward;
				nTmpReduceReward = nReward;
				StartCoroutine (ShowNewCredit());
			}

			GameObject.Find ("FailTitle").SetActive(false);

			if(GameObject.Find("MenuText"))
			{
				MenuText = GameObject.Find("MenuText").GetComponent<Text>();
				MenuText.text = "NEXT";
			}

			// calcular record actual
			if(PlayerPrefs.HasKey("CurGame")) 
			{
				nCurGame = PlayerPrefs.GetInt("CurGame");
				
				switch(nCurGame) {
				case 1:
					dCurRecord =  PlayerPrefs.GetFloat("game1score");
					break;
				case 2:
					dCurRecord =  PlayerPrefs.GetFloat("game2score");
					break;
				case 3:
					dCurRecord =  PlayerPrefs.GetFloat("game3score");
					break;
				case 4:
					dCurRecord =  PlayerPrefs.GetFloat("game4score");
					break;
				case 5:
					dCurRecord =  PlayerPrefs.GetFloat("game5score");
					break;
				case 6:
					dCurRecord =  PlayerPrefs.GetFloat("game6score");
					break;
				default:	
					print ("Incorrect intelligence CurGame.");
					break;
				}
			}
				
			// Same conversion from hundredths to mm:ss:cc as the records above.
			minutes = (int) dCurRecord / 6000;
			seconds = (int)(dCurRecord - minutes*60*100);
			seconds = seconds / 100;
			miniseconds = (int) (dCurRecord - (minutes*60*100 + seconds*100));
			
			sCurRecord = minutes.ToString("00") + ":" + seconds.ToString("00") + ":" + miniseconds.ToString("00");
			
			if(GameObject.Find("CurRecord"))
			{
				StandRecord = GameObject.Find("CurRecord").GetComponent<Text>();
				StandRecord.text = sCurRecord;
			}
		}
		// no se completó
		else if(PlayerPrefs.HasKey("CurGameStatus") && "FAIL"==PlayerPrefs.GetString("CurGameStatus"))
		{
			// On failure the records and standings set above stay shown; only the titles and the
			// menu text change.
			GameObject.Find ("FinalTimeTitle").SetActive(false);
			GameObject.Find ("RankTitle").SetActive(false);

			if(GameObject.Find("MenuText"))
			{
				MenuText = GameObject.Find("MenuText").GetComponent<Text>();
				MenuText.text = "MENU";
			}
		}
	}
	
	/// <summary>
	/// Sets the Text named "Title" under "HUDCanvas" to the current game's name. If no child is
	/// named "Title", titleIdx stays 0 and the first Text found is overwritten; an unknown game
	/// number only prints a message.
	/// </summary>
	void UpdateTitle ()
	{
		int titleIdx = 0;
		GameObject HUDCanvas = GameObject.Find("HUDCanvas");
		Text[] textValue = HUDCanvas.GetComponentsInChildren<Text>();
		for (int i=0;i<textValue.Length;i++)
		{
			if (textValue[i].name == "Title") {
				titleIdx = i;
				break;
			}
		}
		
		if(PlayerPrefs.HasKey("CurGame")) 
		{
			nCurGame = PlayerPrefs.GetInt("CurGame");
			
			switch(nCurGame) {
			case 1:
				textValue [titleIdx].text = "AIR FORCE ATTACK";
				break;
			case 2:
				textValue [titleIdx].text = "SNOW ROBOT";
				break;
			case 3:
				textValue [titleIdx].text = "MINE FALL";
				break;
			case 4:
				textValue [titleIdx].text = "MINI TANKS ATTACK";
				break;
			case 5:
				textValue [titleIdx].text = "TANK ROUND";
				break;
			case 6:
				textValue [titleIdx].text = "ZOMBIE KING";
				break;
			default:
				
				print ("Incorrect intelligence CurGame.");
				break;
			}
		}
	}

	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Runs once per physics step, so the count moves by one per fixed step whatever the reward
	/// size. Example: credit 100 and reward 3 show 101/2, 102/1 and 103/0, then counting stops and
	/// the sound is stopped.
	/// </summary>
	void FixedUpdate() {
		if (ShowCoinCounting) 
		{
			fTime += Time.deltaTime;
			nTmpCredit++;
			nTmpReduceReward--;
			textValue [CreditTextIndex].text = nTmpCredit.ToString();
			textValue[RewardTextIndex].text = nTmpReduceReward.ToString();
			// Counting steps by exactly one from BeforeCredit and starts only when TotalReward is
			// positive, so this equality is reached.
			if(nTmpCredit == BeforeCredit + TotalReward)
			{
				ShowCoinCounting = false;
				GetCreditSound.Stop();
			}
			
		}
	}

	/// <summary>
	/// Waits one second of scaled time, then reads the starting credit and finds the Credit and
	/// rank Texts. It saves the final credit total at once, before any counting is shown, so the
	/// stored total does not depend on the animation finishing.
	/// </summary>
	IEnumerator ShowNewCredit()
	{
		yield return new WaitForSeconds (1);
		BeforeCredit = PlayerPrefs.GetInt("Credit");
		nTmpCredit = BeforeCredit;

		//Get the objects
		GameObject canvas = GameObject.Find("HUDCanvas");
		textValue = canvas.GetComponentsInChildren<Text>();
		// If several Texts share a name, the last one found wins.
		int i = 0;
		while(i < textValue.Length)
		{
			if (textValue[i].name == "Credit") {
				CreditTextIndex = i;
			}
			if (textValue[i].name == "rank") {
				RewardTextIndex = i;
			}
			i++;
		}
		PlayerPrefs.SetInt ("Credit", BeforeCredit + TotalReward);
		if (TotalReward > 0)
		{
			GetCreditSound.Play();
			// textValue and both indices are set before this flag, and FixedUpdate checks the flag
			// before touching them.
			ShowCoinCounting = true;
		}
		
	}
	
}
