/*
 * Tour entry menu. Each SelectGameN reads that game's entry fee from PlayerPrefs and shows it on
 * TourEntryCanvas. It then records the tour flag, the gun power and the current game number. The
 * end-of-level menu later reads these keys to charge the fee and load the level. TourRestart
 * replays the stored selection and shows the entry canvas. When the tour flag is 0, it hands off
 * to ADCManager instead.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PreTourEntryManager : MonoBehaviour
{
	int nEntryCoin;
	int EntryCointRequiredIndex;

	Canvas canvas;

	public void RateAndReview ()
	{
		Application.OpenURL ("market://details?id=com.example.littleshooter");
	}

	public void SelectGame1 ()
	{

		nEntryCoin = PlayerPrefs.GetInt ("EntryGame1"); 
		UpdateEntryCointRequired (nEntryCoin);

		// The three keys are written after the fee is shown, and read later when a level restarts
		// or loads.
		PlayerPrefs.SetInt ("isTourGame", 1);
		PlayerPrefs.SetInt ("GunPower", 1);
		PlayerPrefs.SetInt ("CurGame", 1);
	}

	public void SelectGame2 ()
	{
		nEntryCoin = PlayerPrefs.GetInt ("EntryGame2"); 
		UpdateEntryCointRequired (nEntryCoin);

		PlayerPrefs.SetInt ("isTourGame", 1);
		PlayerPrefs.SetInt ("GunPower", 2);
		PlayerPrefs.SetInt ("CurGame", 2);
	}

	public void SelectGame3 ()
	{
		nEntryCoin = PlayerPrefs.GetInt ("EntryGame3");
		UpdateEntryCointRequired (nEntryCoin);

		PlayerPrefs.SetInt ("isTourGame", 1);
		PlayerPrefs.SetInt ("GunPower", 3);
		PlayerPrefs.SetInt ("CurGame", 3);
	}

	public void SelectGame4 ()
	{
		nEntryCoin = PlayerPrefs.GetInt ("EntryGame4");
		UpdateEntryCointRequired (nEntryCoin);

		PlayerPrefs.SetInt ("isTourGame", 1);
		PlayerPrefs.SetInt ("GunPower", 4);
		PlayerPrefs.SetInt ("CurGame", 4);
	}

	public void SelectGame5 ()
	{
		nEntryCoin = PlayerPrefs.GetInt ("EntryGame5");
		UpdateEntryCointRequired (nEntryCoin);

		PlayerPrefs.SetInt ("isTourGame", 1);
		PlayerPrefs.SetInt ("GunPower", 5);
		PlayerPrefs.SetInt ("CurGame", 5);
	}

	public void SelectGame6 ()
	{
		nEntryCoin = PlayerPrefs.GetInt ("EntryGame6");
		UpdateEntryCointRequired (nEntryCoin);

		PlayerPrefs.SetInt ("isTourGame", 1);
		// Game 6 stores the same gun power, 5, as game 5.
		PlayerPrefs.SetInt ("GunPower", 5);
		PlayerPrefs.SetInt ("CurGame", 6);
	}

	public void TourRestart ()
	{
		// Both keys must exist; otherwise nothing happens. A tour flag other than 0 or 1 also does
		// nothing.
		if (PlayerPrefs.HasKey ("CurGame") && PlayerPrefs.HasKey ("isTourGame")) {

			if (PlayerPrefs.GetInt ("isTourGame") == 1) {

				int nCurGame = PlayerPrefs.GetInt ("CurGame");
				switch (nCurGame) {
				case 1:
					SelectGame1 ();
					break;
				case 2:
					SelectGame2 ();
					break;
				case 3:
					SelectGame3 ();
					break;
				case 4:
					SelectGame4 ();
					break;
				case 5:
					SelectGame5 ();
					break;
				case 6:
					SelectGame6 ();
					break;
				default:
					print ("Incorrect intelligence CurGame.");
					break;
				}

				// The entry canvas is enabled even when CurGame matched no case. In that case it
				// shows whatever fee text it last held.
				Canvas canvas;
				canvas = GameObject.Find ("TourEntryCanvas").GetComponent<Canvas>();
				canvas.enabled = true;

			} else if (PlayerPrefs.GetInt ("isTourGame") == 0) {
				// Requires an active object named ADCManager that carries an ADCManager component.
				ADCManager adcManager = GameObject.Find ("ADCManager").GetComponent<ADCManager> ();
				adcManager.WatchVideoFreeGame ();
			}
		}

	}

	/// <summary>
	/// Writes the fee into every Text under TourEntryCanvas named "EntryCoinRequired". The canvas
	/// object must be active to be found.
	/// </summary>
	private void UpdateEntryCointRequired (int nEntryCoin)
	{

		GameObject TourEntryCanvas = GameObject.Find ("TourEntryCanvas");

		Text[] textValue = TourEntryCanvas.GetComponentsInChildren<Text> ();
			
		for (int i = 0; i < textValue.Length; i++) {

			if (textValue [i].name == "EntryCoinRequired") {
				textValue [i].text = nEntryCoin.ToString ();
			}


		}
	}
}
