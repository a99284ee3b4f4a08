/*
 * End-of-level menu that charges the entry fee to replay the current game and moves between
 * scenes. State is shared through PlayerPrefs. "Credit" is seeded to 100 on first run. "CurGame"
 * and the "EntryGameN" fees are read here. The HUDCanvas Text named "Credit" mirrors the balance.
 * Restart deducts the fee and loads the matching level only when the credit covers it. Escape and
 * SelectGame return to the selection scene.
 */
using UnityEngine;
using System.Collections;
using CompleteProject;
using UnityEngine.UI;

public class LevelFinishManager : MonoBehaviour
{
	Canvas canvas;

	public Text MessageUser;

	int nCurGame;
	int nEntryCoin;
	int EntryCointRequiredIndex;
	int nCreditTextIndex;
	int nCredit;

	Text[] textValue;

	void Start ()
	{
		canvas = GetComponent<Canvas> ();

	
		// Seeds a starting balance only when no credit has ever been saved. This means
		// UpdateCredit below always finds a value to show.
		if (!PlayerPrefs.HasKey ("Credit")) {
			PlayerPrefs.SetInt ("Credit", 100);
		}

		UpdateCredit ();

	}

	public void Restart ()
	{

		if (PlayerPrefs.HasKey ("Credit")) {
			GameObject HUDCanvas = GameObject.Find ("HUDCanvas");
			// Locates the HUD's Credit label by name and keeps its index, so that the switch below
			// can update the shown balance after charging.
			textValue = HUDCanvas.GetComponentsInChildren<Text> ();

			for (int i = 0; i < textValue.Length; i++) {

				if (textValue [i].name == "Credit") {

					nCreditTextIndex = i;
					break;
				}
			}

			nCredit = PlayerPrefs.GetInt ("Credit");

		}

		if (PlayerPrefs.HasKey ("CurGame")) {
			nCurGame = PlayerPrefs.GetInt ("CurGame");

			// CurGame 1 to 6 maps to the scenes "Level 01" to "Level 06". Any other value only
			// prints a message.
			switch (nCurGame) {

			case 1:

				nEntryCoin = PlayerPrefs.GetInt ("EntryGame1");

				// Example: with credit 100 and an EntryGame1 fee of 30, the saved and shown credit
				// becomes 70 and Level 01 loads. With credit 20, nothing is charged and only a log
				// line is written. A fee key that was never set reads as 0, so entry is free.
				if (nCredit >= nEntryCoin) {
					PlayerPrefs.SetInt ("Credit", (nCredit - nEntryCoin));
					textValue [nCreditTextIndex].text = (nCredit - nEntryCoin).ToString ();
					Application.LoadLevel ("Level 01");
				} else {
					Debug.Log ("Out of Coin!!!!!!!");
				}

				break;

			case 2:
				nEntryCoin = PlayerPrefs.GetInt ("EntryGame2");
				if (nCredit >= nEntryCoin) {
					PlayerPrefs.SetInt ("Credit", (nCredit - nEntryCoin));
					textValue [nCreditTextIndex].text = (nCredit - nEntryCoin).ToString ();
					Application.LoadLevel ("Level 02");
				} else {
					Debug.Log ("Out of Coin!!!!!!!");
				}

				break;

			case 3:
				nEntryCoin = PlayerPrefs.GetInt ("EntryGame3");
				if (nCredit >= nEntryCoin) {
					PlayerPrefs.SetInt ("Credit", (nCredit - nEntryCoin));
					textValue [nCreditTextIndex].text = (nCredit - nEntryCoin).ToString ();
					Application.LoadLevel ("Level 03");
				} else {
					Debug.Log ("Out of Coin!!!!!!!");
				}

				break;

			case 4:
				nEntryCoin = PlayerPrefs.GetInt ("EntryGame4");
				if (nCredit >= nEntryCoin) {
					PlayerPrefs.SetInt ("Credit", (nCredit - nEntryCoin));
					textValue [nCreditTextIndex].text = (nCredit - nEntryCoin).ToString ();
					Application.LoadLevel ("Level 04");
				} else {
					Debug.Log ("Out of Coin!!!!!!!");
				}
				break;

			case 5:
				nEntryCoin = PlayerPrefs.GetInt ("EntryGame5");
				if (nCredit >= nEntryCoin) {
					PlayerPrefs.SetInt ("Credit", (nCredit - nEntryCoin));
					textValue [nCreditTextIndex].text = (nCredit - nEntryCoin).ToString ();
					Application.LoadLevel ("Level 05");
				} else {
					Debug.Log ("Out of Coin!!!!!!!");
				}

				break;

			case 6:
				nEntryCoin = PlayerPrefs.GetInt ("EntryGame6");
				if (nCredit >= nEntryCoin) {
					PlayerPrefs.SetInt ("Credit", (nCredit - nEntryCoin));
					textValue [nCreditTextIndex].text = (nCredit - nEntryCoin).ToString ();
					Application.LoadLevel ("Level 06");
				} else {
					Debug.Log ("Out of Coin!!!!!!!");
				}

				break;
			default:
				print ("Incorrect intelligence CurGame.");
				break;
			}
		}
	}

	/// <summary>
	/// Writes the saved credit into every HUDCanvas Text named "Credit". It uses a local array
	/// rather than the textValue field.
	/// </summary>
	void UpdateCredit ()
	{

		GameObject HUDCanvas = GameObject.Find ("HUDCanvas");

		Text[] textValue = HUDCanvas.GetComponentsInChildren<Text> ();

		for (int i = 0; i < textValue.Length; i++) {

			if (textValue [i].name == "Credit") {
				if (PlayerPrefs.HasKey ("Credit")) {
					int nCredit = PlayerPrefs.GetInt ("Credit");
					textValue [i].text = nCredit.ToString ();
				}
			}
		}
	}

	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.LoadLevel ("SelectGame");
		}

	}

	public void SelectGame ()
	{
		StartCoroutine (PopMessage ("Loading ..."));

		Application.LoadLevel ("SelectGame");
	}

	public void Quit ()
	{
		Application.Quit ();
	}

	/// <summary>
	/// Shows the message at full alpha for one second, then fades it to transparent over one
	/// second.
	/// </summary>
	IEnumerator PopMessage (string msg)
	{

		MessageUser.text = msg;

		yield return new WaitForSeconds (1f);

		MessageUser.CrossFadeAlpha (0.0f, 1f, false);

	}



}
