/*
 * Grants a reward after a video ad finishes, choosing between loading a saved level and adding
 * coins. Start resolves the zone id from zoneIdKey, subscribes to availability changes and stores
 * the ad manager's "VideoFinished" counter in Status. The two Watch methods set bFreeCoin to
 * choose the reward, then request the ad. Update polls the counter each frame and acts when it is
 * one above Status. It either loads the level named by the PlayerPrefs "CurGame" value, or adds 15
 * to the stored "Credit", shows it in the HUD and plays a sound. OnDestroy removes the
 * subscription.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ADCManager : MonoBehaviour
{       
	private int nCurGame;
	private bool bFreeCoin;
	public Text MessageUser;
	private string zoneId = string.Empty;
	private int Status = -1;
	public string zoneIdKey = string.Empty;
	private AudioSource GetCreditSound;

	// Use this for initialization
	void Start () {
		zoneId = ADCAdManager.GetZoneIdByKey(zoneIdKey);
                ADCAdManager.AddOnAdAvailabilityChangeMethod(new AdColony.AdAvailabilityChangeDelegate(this.OnAvailabilityChange));
		UpdateReadyTexture(AdColony.IsVideoAvailable(zoneId));
		Status = ADCAdManager.Instance.GetCounter ("VideoFinished");
		GetCreditSound = GetComponent<AudioSource> ();
	}

	void OnDestroy () {
		// A new delegate for the same instance and method compares equal, so this removes the one
		// added in Start.
		ADCAdManager.RemoveOnAdAvailabilityChangeMethod(new AdColony.AdAvailabilityChangeDelegate(this.OnAvailabilityChange));
	}
		
	public void UpdateReadyTexture(bool availability)
        {       
		// does nothing.
	}

	public void WatchVideoFreeGame()
	{
		bFreeCoin = false;
		ADCAdManager.ShowVideoAdByZoneKey (zoneIdKey, true, false);
	}

	public void WatchVideoFreeCoin()
	{
		bFreeCoin = true;
		ADCAdManager.ShowVideoAdByZoneKey (zoneIdKey, true, false);
	}

	// Update is called once per frame
	void Update () {
		// Status is resynced after handling, so each finish is handled once; e.g. Status 3 and
		// counter 4 fires once, then Status becomes 4.
		if (Status+1 == ADCAdManager.Instance.GetCounter ("VideoFinished")&&!bFreeCoin) {
						if (PlayerPrefs.HasKey ("CurGame")) {
				nCurGame = PlayerPrefs.GetInt ("CurGame");
				switch (nCurGame) {
				case 1:
					StartCoroutine (PopMessage ("Loading ..."));
					Application.LoadLevel ("Level 01");
					break;
				case 2:
					StartCoroutine (PopMessage ("Loading ..."));
					Application.LoadLevel ("Level 02");
					break;
				case 3:
					StartCoroutine (PopMessage ("Loading ..."));
					Application.LoadLevel ("Level 03");
					break;
				case 4:
					StartCoroutine (PopMessage ("Loading ..."));
					Application.LoadLevel ("Level 04");
					break;
				case 5:
					StartCoroutine (PopMessage ("Loading ..."));
					Application.LoadLevel ("Level 05");
					break;
				case 6:
					StartCoroutine (PopMessage ("Loading ..."));
					Application.LoadLevel ("Level 06");
					break;
				default:
					print ("Incorrect intelligence CurGame.");
					break;
								}
						}
						// Resynced even when "CurGame" is missing or outside 1 to 6, so one finish
						// is never handled twice.
						Status = ADCAdManager.Instance.GetCounter ("VideoFinished");
				} else if (Status+1 == ADCAdManager.Instance.GetCounter ("VideoFinished")&&bFreeCoin) {
			int tmpCredit = PlayerPrefs.GetInt ("Credit");
			// GetInt returns 0 for a missing key, so the first reward stores 15; e.g. 40 becomes
			// 55.
			int credit = tmpCredit + 15;
			PlayerPrefs.SetInt ("Credit", credit);
			GameObject UI = GameObject.Find ("HUDCanvas");
			//UI UpdateText
			Text[] texts = UI.GetComponentsInChildren<Text> ();
			for (int i=0; i<texts.Length; i++) {
				// Only the first child Text named "Credit" is updated.
				if (texts [i].name == "Credit") {
					texts [i].text = credit.ToString();
					break;
				}
			}
			Status = ADCAdManager.Instance.GetCounter ("VideoFinished");
			GetCreditSound.Play ();
		}

        }
       
	public void OnAvailabilityChange(bool availability, string zone)
        {
		if(zoneId == zone)
		{
			UpdateReadyTexture(availability);
		}
        }

	IEnumerator PopMessage(string msg){
		MessageUser.text = msg;
		yield return new WaitForSeconds (1);
		MessageUser.CrossFadeAlpha(0, 1, false);
	}
}
