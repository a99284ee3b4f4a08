/*
 * Shows a round clock on a Text label and, when the player's health reaches zero, files the run's
 * time into a five-entry PlayerPrefs leaderboard. Start caches the Text and the tagged player's
 * PlayerHealth, then writes the "Timer" key as "ON". After that, FixedUpdate refreshes the clock
 * each physics step while that key reads "ON" and the player is alive. On death it runs the
 * scoring block once, guarded by UploadFlag, and then enables the uploadscript object.
 */
using UnityEngine;
using UnityEngine.UI;


namespace CompleteProject
{
	public class Timer : MonoBehaviour
	{
		private Text counterText;
		public float seconds, minutes, miniseconds;
		/// <summary>
		/// Elapsed time in hundredths of a second, not seconds; a larger value ranks higher on the
		/// leaderboard.
		/// </summary>
		private float TotalSec = 0;
		/// <summary>
		/// Working copy of Record1..Record5; any slot whose key is absent stays 0.
		/// </summary>
		private float[] Record = new float[5];
		private string sTimerFlag;
		private string sTotalSec;
		/// <summary>
		/// Set once the end-of-round block has run, so later physics steps after death do not rank
		/// the same score again.
		/// </summary>
		private bool UploadFlag = false;
		PlayerHealth playerHealth;
		private GameObject player;
		public GameObject uploadscript;
		
		
		
		void Start ()
		{
			counterText = GetComponent<Text>();
			player = GameObject.FindGameObjectWithTag ("Player");
			playerHealth = player.GetComponent<PlayerHealth> ();
			PlayerPrefs.SetString("Timer","ON");
			
		}
		void FixedUpdate(){
		if (PlayerPrefs.HasKey ("Timer") && playerHealth.currentHealth > 0) {
						sTimerFlag = PlayerPrefs.GetString ("Timer");
						if (sTimerFlag == "ON") {
								// Time since this scene loaded, so the round starts at 00:00:00.
								minutes = (int)(Time.timeSinceLevelLoad / 60f);
								seconds = (int)(Time.timeSinceLevelLoad % 60f);
								// Hundredths: 75.5 s gives 7550 % 100 = 50, so the label reads
								// 01:15:50.
								miniseconds = (int)((Time.timeSinceLevelLoad * 100f) % 100f);
								counterText.text = minutes.ToString ("00") + ":" + seconds.ToString ("00") + ":" + miniseconds.ToString ("00");
								// Same example: 1*6000 + 15*100 + 50 = 7550. This only updates
								// while the player is alive, so it keeps the last living value at
								// death.
								TotalSec = minutes * 60 * 100 + seconds * 100 + miniseconds;
						}
				}
		if (playerHealth.currentHealth <= 0 && UploadFlag == false) {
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
				// Sorting ascending and then reversing leaves Record[0] as the best stored time.
				// Each branch inserts TotalSec at its rank, shifts lower entries down and drops
				// the old fifth. For example, stored 9000, 7000, 5000, 0, 0 with 7550 writes 9000,
				// 7550, 7000, 5000, 0.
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
				// Written whether or not the time made the leaderboard.
				PlayerPrefs.SetFloat("game3score",TotalSec);
				UploadFlag = true;
				
				// Enabled after all the writes above, so the stored scores are already set when it
				// becomes active.
				uploadscript.SetActive (true);
			}
			}	
	}
}
