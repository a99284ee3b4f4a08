/*
 * Counts a round clock on a Text label by adding the physics step to fTime, and ends the round
 * when the tagged player's health reaches zero. That end is saved as CurGameStatus "WIN" and the
 * time is ranked into the five-slot Record1..Record5 leaderboard. When CurGame is 3, the time is
 * also stored as game3score and the stage unlock flags are set. Then uploadscript is enabled and
 * ChangeLevel fades out and loads sLevelName, with UploadFlag keeping the end block to one run per
 * scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

namespace CompleteProject
{
	public class TimerWOEnemyManager : MonoBehaviour
	{
		private Text counterText;
		private float seconds, minutes, miniseconds;
		private float TotalSec = 0;
		private float[] Record = new float[5];
		private string sTimerFlag;
		private string sTotalSec;
		private bool UploadFlag = false;
		PlayerHealth playerHealth;
		private GameObject player;
		public GameObject uploadscript;
		public string sLevelName;
		private int nCurGame;
		/// <summary>
		/// Accumulated seconds for this round; it starts at 0 in Start and is reset after the round
		/// ends.
		/// </summary>
		private float fTime;
		
		
		
		
		void Start ()
		{
			counterText = GetComponent<Text>();
			player = GameObject.FindGameObjectWithTag ("Player");
			playerHealth = player.GetComponent<PlayerHealth> ();
			fTime = 0.0f;
			
			PlayerPrefs.SetString("Timer","ON");

		}
		void FixedUpdate(){
			if (PlayerPrefs.HasKey ("Timer") && playerHealth.currentHealth > 0) {
				sTimerFlag = PlayerPrefs.GetString ("Timer");
				if (sTimerFlag == "ON") {
			       // Inside FixedUpdate, Time.deltaTime is the fixed step, so fTime grows by that
			       // step per call; at 0.02 s, 3775 calls give 75.5 s.
			       fTime += Time.deltaTime;
					minutes = (int)(fTime / 60f);
					seconds = (int)(fTime % 60f);
					miniseconds = (int)((fTime * 100f) % 100f);
					counterText.text = minutes.ToString ("00") + ":" + seconds.ToString ("00") + ":" + miniseconds.ToString ("00");
					// Hundredths of a second: 75.5 s shows 01:15:50 and yields 7550.
					TotalSec = minutes * 60 * 100 + seconds * 100 + miniseconds;
				}
			}
			// Runs once, because UploadFlag becomes true below; the clock branch above has already
			// stopped, since health is no longer above zero.
			if (playerHealth.currentHealth <= 0 && UploadFlag == false) {
				if (playerHealth.currentHealth <= 0) {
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
				// The array is in descending order after Reverse. The branches insert TotalSec at
				// its rank, shift lower entries down a slot and drop the old fifth. A time not
				// above Record[4] leaves all five keys unchanged.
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
					
					// Only CurGame 3 is handled here; any other value prints a message and writes
					// no per-game score or unlock.
					switch (nCurGame)
					{
					    case 3:
						{
							PlayerPrefs.SetFloat("game3score",TotalSec);
							// GetInt returns 0 for a missing key, so an absent isTourGame counts
							// as not a tour game. NewStageUnlocked is raised only the first time
							// Unlock4 goes from 0 to 1.
							if (PlayerPrefs.GetInt("isTourGame") == 0) {
								if (PlayerPrefs.GetInt("Unlock4") == 0) {
									PlayerPrefs.SetInt ("NewStageUnlocked", 1);
								}
								PlayerPrefs.SetInt ("Unlock4", 1);
								PlayerPrefs.SetInt ("UnlockTour4", 1);
							}
						}
							break;
						default:
							print("Incorrect intelligence CurGame.");
							break;
					
					
					}
					
					
					
					
				}
				
				UploadFlag = true;
				fTime = 0.0f;
				
				uploadscript.SetActive (true);
				// Started after uploadscript is enabled; the coroutine keeps running while later
				// FixedUpdate calls skip the end block.
				StartCoroutine(ChangeLevel());
			}
		}
		/// <summary>
		/// Waits 2 s, starts the Fading component on this object with BeginFade(1), waits 2 s more
		/// for the fade, then loads sLevelName, about 4 s after the round ends.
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
