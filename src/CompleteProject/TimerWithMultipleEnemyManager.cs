/*
 * Times a round against two enemies assigned in the inspector. The clock runs while the tagged
 * player is alive and at least one enemy still has health; the round ends when the player dies or
 * both enemies are down. The single end pass, held to once by UploadFlag, records CurGameStatus,
 * ranks the time into Record1..Record5 and saves gameNscore for CurGame 1 to 6. On a win in
 * CurGame 4 outside a tour it unlocks stage 5, then enables uploadscript and starts ChangeLevel to
 * fade and load sLevelName.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


namespace CompleteProject
{
	public class TimerWithMultipleEnemyManager : MonoBehaviour
	{
		private Text counterText;
		private float seconds, minutes, miniseconds;
		private float TotalSec = 0;
		private float[] Record = new float[5];
		private string sTimerFlag;
		private string sTotalSec;
		private bool UploadFlag = false;
		private GameObject player;
		/// <summary>
		/// Both enemies must be assigned in the inspector; Start reads EnemyHealth from each.
		/// </summary>
		public GameObject enemy;
		public GameObject enemy2;
		public string sLevelName;
		private int nCurGame;
		private float fTime;
		
		PlayerHealth playerHealth;
		EnemyHealth enemyHealth;
		EnemyHealth enemyHealth2;
		
		
		public GameObject uploadscript;
		
		void Start ()
		{
			counterText = GetComponent<Text>();
			
			player = GameObject.FindGameObjectWithTag ("Player");
			playerHealth = player.GetComponent<PlayerHealth> ();
			
			
			enemyHealth = enemy.GetComponent<EnemyHealth> ();
			enemyHealth2 = enemy2.GetComponent<EnemyHealth> ();
			fTime = 0.0f;
			
			PlayerPrefs.SetString("Timer","ON");

		}
		void FixedUpdate(){
			if (PlayerPrefs.HasKey ("Timer") && playerHealth.currentHealth > 0) {
				// The clock keeps counting until the second enemy falls; one enemy down alone does
				// not stop it.
				if ( enemyHealth.currentHealth > 0 || enemyHealth2.currentHealth > 0) {
					sTimerFlag = PlayerPrefs.GetString ("Timer");
					if (sTimerFlag == "ON") {
						// Fixed step per call: 75.5 s accumulated shows 01:15:50 and gives
						// TotalSec 7550 hundredths.
						fTime += Time.deltaTime;
						minutes = (int)(fTime / 60f);
						seconds = (int)(fTime % 60f);
						miniseconds = (int)((fTime * 100f) % 100f);
						counterText.text = minutes.ToString ("00") + ":" + seconds.ToString ("00") + ":" + miniseconds.ToString ("00");
						TotalSec = minutes * 60 * 100 + seconds * 100 + miniseconds;
					}
				}
			}
			// Ends on player death, or when both enemies are at or below zero.
			if (playerHealth.currentHealth <= 0 || (enemyHealth.currentHealth <= 0 && enemyHealth2.currentHealth <= 0)) {
				if (UploadFlag == false) {
					// Player death is tested first, so if the player and the last enemy fall in
					// the same step the status is FAIL.
					if (playerHealth.currentHealth <= 0) {
						PlayerPrefs.SetString ("CurGameStatus", "FAIL");
					
					}
					else if (playerHealth.currentHealth > 0) {
						PlayerPrefs.SetString ("CurGameStatus", "WIN");
					}
					
					if (PlayerPrefs.HasKey ("Timer")) {
						PlayerPrefs.SetString ("Timer", "OFF");
					}
					if (PlayerPrefs.HasKey ("Record1")) {  
						Record [0] = PlayerPrefs.GetFloat ("Record1");
					}
					if (PlayerPrefs.HasKey ("Record2")) {  
						Record [1] = PlayerPrefs.GetFloat ("Record2");
					}
					if (PlayerPrefs.HasKey ("Record3")) {  
						Record [2] = PlayerPrefs.GetFloat ("Record3");
					}
					if (PlayerPrefs.HasKey ("Record4")) {  
						Record [3] = PlayerPrefs.GetFloat ("Record4");
					}
					if (PlayerPrefs.HasKey ("Record5")) {  
						Record [4] = PlayerPrefs.GetFloat ("Record5");
					}
					// Absent keys leave 0 slots. After sorting and reversing, the list is
					// descending; each branch inserts TotalSec at its rank, pushes lower entries
					// down and drops the old fifth. A time not above Record[4] changes nothing.
					System.Array.Sort (Record);
					System.Array.Reverse (Record);
					if (TotalSec > Record [0]) {
						PlayerPrefs.SetFloat ("Record1", TotalSec);
						PlayerPrefs.SetFloat ("Record2", Record [0]);
						PlayerPrefs.SetFloat ("Record3", Record [1]);
						PlayerPrefs.SetFloat ("Record4", Record [2]);
						PlayerPrefs.SetFloat ("Record5", Record [3]);
						
					} else if (TotalSec > Record [1]) {
						PlayerPrefs.SetFloat ("Record1", Record [0]);
						PlayerPrefs.SetFloat ("Record2", TotalSec);
						PlayerPrefs.SetFloat ("Record3", Record [1]);
						PlayerPrefs.SetFloat ("Record4", Record [2]);
						PlayerPrefs.SetFloat ("Record5", Record [3]);
						
					} else if (TotalSec > Record [2]) {
						PlayerPrefs.SetFloat ("Record1", Record [0]);
						PlayerPrefs.SetFloat ("Record2", Record [1]);
						PlayerPrefs.SetFloat ("Record3", TotalSec);
						PlayerPrefs.SetFloat ("Record4", Record [2]);
						PlayerPrefs.SetFloat ("Record5", Record [3]);
						
					} else if (TotalSec > Record [3]) {
						PlayerPrefs.SetFloat ("Record1", Record [0]);
						PlayerPrefs.SetFloat ("Record2", Record [1]);
						PlayerPrefs.SetFloat ("Record3", Record [2]);
						PlayerPrefs.SetFloat ("Record4", TotalSec);
						PlayerPrefs.SetFloat ("Record5", Record [3]);
						
					} else if (TotalSec > Record [4]) {
						PlayerPrefs.SetFloat ("Record1", Record [0]);
						PlayerPrefs.SetFloat ("Record2", Record [1]);
						PlayerPrefs.SetFloat ("Record3", Record [2]);
						PlayerPrefs.SetFloat ("Record4", Record [3]);
						PlayerPrefs.SetFloat ("Record5", TotalSec);
					}
					
					if (PlayerPrefs.HasKey ("CurGame")) {  
						nCurGame = PlayerPrefs.GetInt ("CurGame");
						
						// The score is saved whether the round was won or lost.
						switch (nCurGame) {
						case 1:
							PlayerPrefs.SetFloat ("game1score", TotalSec);
							break;
						case 2:
							PlayerPrefs.SetFloat ("game2score", TotalSec);
							break;
						case 3:
							PlayerPrefs.SetFloat ("game3score", TotalSec);
							break;
						case 4:
							PlayerPrefs.SetFloat ("game4score", TotalSec);
							break;
						case 5:
							PlayerPrefs.SetFloat ("game5score", TotalSec);
							break;
						case 6:
							PlayerPrefs.SetFloat ("game6score", TotalSec);
							break;
						default:
							print ("Incorrect intelligence CurGame.");
							break;

						}
					}
					// The status was written just above, so HasKey holds. Only CurGame 4 has an
					// unlock; every other value prints the message.
					if (PlayerPrefs.HasKey ("CurGameStatus") && "WIN" == PlayerPrefs.GetString("CurGameStatus")) {
						nCurGame = PlayerPrefs.GetInt("CurGame");
						switch (nCurGame)
						{					
						case 4:
							// A missing isTourGame reads as 0. NewStageUnlocked is set only when
							// Unlock5 was still 0, while Unlock5 and UnlockTour5 are rewritten on
							// every such win.
							if (PlayerPrefs.GetInt ("isTourGame") == 0) {
								if (PlayerPrefs.GetInt ("Unlock5") == 0) {
									PlayerPrefs.SetInt ("NewStageUnlocked", 1);
								}
								PlayerPrefs.SetInt ("Unlock5", 1);
							
								PlayerPrefs.SetInt ("UnlockTour5", 1);
							}
							break;
						default:
							print ("Incorrect intelligence CurGame.");
							break;
							
						}
					}
					
					UploadFlag = true;
					// Resets the accumulator; the label and TotalSec keep their last values, since
					// Timer now reads OFF and the clock branch no longer runs.
					fTime = 0.0f;
					uploadscript.SetActive (true);
					StartCoroutine (ChangeLevel ());
				}
			}
		}
		/// <summary>
		/// Pauses 2 s, starts the fade through this object's Fading component with BeginFade(1),
		/// waits 2 s more, then calls Application.LoadLevel(sLevelName).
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
