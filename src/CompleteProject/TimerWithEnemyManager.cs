/*
 * Times a duel between the tagged player and the single object tagged "Enemy": the clock runs
 * while both have health above zero, and the round ends when either drops to zero. The end block
 * runs once through UploadFlag. It stores CurGameStatus, ranks the time into the Record1..Record5
 * leaderboard and saves it under the gameNscore key for CurGame 1 to 6. On a non-tour win it
 * unlocks the next stage for CurGame 1, 2 or 5, then enables uploadscript and starts ChangeLevel,
 * which fades out and loads sLevelName.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


namespace CompleteProject
{
	public class TimerWithEnemyManager : MonoBehaviour
	{
		private Text counterText;
		private float seconds, minutes, miniseconds;
		private float TotalSec = 0;
		private float[] Record = new float[5];
		private string sTimerFlag;
		private string sTotalSec;
		private bool UploadFlag = false;
		private GameObject player;
		private GameObject enemy;
		public string sLevelName;
		private int nCurGame;
		private float fTime;
		
		PlayerHealth playerHealth;
		EnemyHealth enemyHealth;
		
		
		public GameObject uploadscript;
		
		void Start ()
		{
			counterText = GetComponent<Text>();
			
			player = GameObject.FindGameObjectWithTag ("Player");
			playerHealth = player.GetComponent<PlayerHealth> ();
			
			// FindGameObjectWithTag returns one match, so only that enemy's health decides the
			// round.
			enemy = GameObject.FindGameObjectWithTag ("Enemy");
			enemyHealth = enemy.GetComponent<EnemyHealth> ();
			fTime = 0.0f;
			
			PlayerPrefs.SetString("Timer","ON");

		}
		void FixedUpdate(){
			// Both must be alive for time to count, so the clock freezes at the step in which one
			// of them falls.
			if (PlayerPrefs.HasKey ("Timer") && playerHealth.currentHealth > 0 && enemyHealth.currentHealth > 0) {
				sTimerFlag = PlayerPrefs.GetString ("Timer");
				if (sTimerFlag == "ON") {
					// fTime advances by the fixed step per call; 0.02 s over 3775 calls is 75.5 s,
					// shown as 01:15:50 and stored as TotalSec 7550 hundredths.
					fTime += Time.deltaTime;
					minutes = (int)(fTime / 60f);
					seconds = (int)(fTime % 60f);
					miniseconds = (int)((fTime * 100f) % 100f);
					counterText.text = minutes.ToString ("00") + ":" + seconds.ToString ("00") + ":" + miniseconds.ToString ("00");
					TotalSec = minutes * 60 * 100 + seconds * 100 + miniseconds;
				}
			}
			// Either death ends the round; UploadFlag keeps the block below from running again on
			// later steps.
			if (playerHealth.currentHealth <= 0 || enemyHealth.currentHealth <= 0) {
				if (UploadFlag == false ) {
					if (playerHealth.currentHealth <= 0 ) {
						PlayerPrefs.SetString("CurGameStatus","FAIL");
					}
					// Checked after the player, so if both reach zero in the same step the stored
					// status is WIN.
					if (enemyHealth.currentHealth <= 0 ) {
						PlayerPrefs.SetString("CurGameStatus","WIN");
					}
					
					if (PlayerPrefs.HasKey ("Timer")) {
						PlayerPrefs.SetString("Timer","OFF");
					}
					if (PlayerPrefs.HasKey ("Record1")) {  
						Record[0] = PlayerPrefs.GetFloat("Record1");
					}
					if (PlayerPrefs.HasKey ("Record2")) {  
						Record[1] = PlayerPrefs.GetFloat("Record2");
					}
					if (PlayerPrefs.HasKey ("Record3")) {  
						Record[2] = PlayerPrefs.GetFloat("Record3");
					}
					if (PlayerPrefs.HasKey ("Record4")) {  
						Record[3] = PlayerPrefs.GetFloat("Record4");
					}
					if (PlayerPrefs.HasKey ("Record5")) {  
						Record[4] = PlayerPrefs.GetFloat("Record5");
					}
					// Missing Record keys stay 0. After sorting into descending order, stored
					// 9000, 7000, 5000, 0, 0 with TotalSec 7550 takes the second branch and writes
					// 9000, 7550, 7000, 5000, 0.
					System.Array.Sort(Record);
					System.Array.Reverse(Record);
					if(TotalSec > Record[0]){
						PlayerPrefs.SetFloat("Record1",TotalSec);
						PlayerPrefs.SetFloat("Record2",Record[0]);
						PlayerPrefs.SetFloat("Record3",Record[1]);
						PlayerPrefs.SetFloat("Record4",Record[2]);
						PlayerPrefs.SetFloat("Record5",Record[3]);
						
					}
					else if(TotalSec > Record[1]){
						PlayerPrefs.SetFloat("Record1",Record[0]);
						PlayerPrefs.SetFloat("Record2",TotalSec);
						PlayerPrefs.SetFloat("Record3",Record[1]);
						PlayerPrefs.SetFloat("Record4",Record[2]);
						PlayerPrefs.SetFloat("Record5",Record[3]);
						
					}
					else if(TotalSec > Record[2]){
						PlayerPrefs.SetFloat("Record1",Record[0]);
						PlayerPrefs.SetFloat("Record2",Record[1]);
						PlayerPrefs.SetFloat("Record3",TotalSec);
						PlayerPrefs.SetFloat("Record4",Record[2]);
						PlayerPrefs.SetFloat("Record5",Record[3]);
						
					}
					else if(TotalSec > Record[3]){
						PlayerPrefs.SetFloat("Record1",Record[0]);
						PlayerPrefs.SetFloat("Record2",Record[1]);
						PlayerPrefs.SetFloat("Record3",Record[2]);
						PlayerPrefs.SetFloat("Record4",TotalSec);
						PlayerPrefs.SetFloat("Record5",Record[3]);
						
					}
					else if(TotalSec > Record[4]){
						PlayerPrefs.SetFloat("Record1",Record[0]);
						PlayerPrefs.SetFloat("Record2",Record[1]);
						PlayerPrefs.SetFloat("Record3",Record[2]);
						PlayerPrefs.SetFloat("Record4",Record[3]);
						PlayerPrefs.SetFloat("Record5",TotalSec);
					}
					
					if (PlayerPrefs.HasKey ("CurGame")) {  
						nCurGame = PlayerPrefs.GetInt("CurGame");
						
						// Each score is stored whether the round was won or lost; values outside 1
						// to 6 only print a message.
						switch (nCurGame)
						{
						    case 1:
							PlayerPrefs.SetFloat("game1score",TotalSec);
							break;
							case 2:
							PlayerPrefs.SetFloat("game2score",TotalSec);
							break;
							case 3:
							PlayerPrefs.SetFloat("game3score",TotalSec);
							break;
							case 4:
							PlayerPrefs.SetFloat("game4score",TotalSec);
							break;
							case 5:
							PlayerPrefs.SetFloat("game5score",TotalSec);
							break;
							case 6:
							PlayerPrefs.SetFloat("game6score",TotalSec);
							break;
							default:
							print("Incorrect intelligence CurGame.");
							break;
						
						
						}
						

						
					}

					// GetInt yields 0 for a missing isTourGame, so unlocks happen unless that key
					// holds another value. CurGame is read again here; if it is absent it reads as
					// 0 and hits the default message.
					if (PlayerPrefs.HasKey ("CurGameStatus") && "WIN" == PlayerPrefs.GetString("CurGameStatus") && PlayerPrefs.GetInt("isTourGame") == 0) {
						nCurGame = PlayerPrefs.GetInt("CurGame");
						switch (nCurGame)
						{					
						// Each case writes its three flags only while the next Unlock key is still
						// 0, so NewStageUnlocked is raised once per stage. CurGame 3, 4 and 6 fall
						// to the default message.
						case 1:
							if (PlayerPrefs.GetInt("Unlock2") == 0) {
								PlayerPrefs.SetInt ("Unlock2", 1);
								PlayerPrefs.SetInt ("UnlockTour2", 1);
								PlayerPrefs.SetInt ("NewStageUnlocked", 1);
							}
							break;
						case 2:
							if (PlayerPrefs.GetInt ("Unlock3") == 0) {
								PlayerPrefs.SetInt ("Unlock3", 1);
								PlayerPrefs.SetInt ("UnlockTour3", 1);
								PlayerPrefs.SetInt ("NewStageUnlocked", 1);
							}
							break;
						case 5:
							if (PlayerPrefs.GetInt ("Unlock6") == 0) {
								PlayerPrefs.SetInt ("Unlock6", 1);
								PlayerPrefs.SetInt ("UnlockTour6", 1);
								PlayerPrefs.SetInt ("NewStageUnlocked", 1);
							}
							break;
						default:
							print ("Incorrect intelligence CurGame.");
							break;
							
						}
					}
					
					UploadFlag = true;
					fTime = 0.0f;
					uploadscript.SetActive (true);
					StartCoroutine(ChangeLevel());
				}
			}
		}
		/// <summary>
		/// Waits 2 s, calls BeginFade(1) on this object's Fading component, waits another 2 s, then
		/// loads sLevelName.
		/// </summary>
		IEnumerator ChangeLevel() {	
			yield return new WaitForSeconds(2f);
			Fading FadeTime = GetComponent<Fading>();
			FadeTime.BeginFade(1);
			yield return new WaitForSeconds(2f);
			Application.LoadLevel(sLevelName);
		}
	}
}
