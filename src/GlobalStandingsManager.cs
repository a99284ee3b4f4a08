/*
 * Fetches a global leaderboard once, when the scene starts, and writes it into the standings UI.
 * Start posts the player's stored id and name as a form, then suspends until the server replies.
 * On success, the JSON body is mapped onto a ten-entry name and score object. Each value is then
 * copied into the Text under StandingsCanvas whose object name matches the field name. On error,
 * the message is only printed and the UI is left as it is.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;


public class GlobalStandingsManager : MonoBehaviour
{
	string fbname;
	string fbid;
	string game1score;
	string game2score;
	string game3score;
	string game4score;
	string game5score;
	string game6score;
	string game;
	string highscore_url = "http://scores.example/myapplocation/unity/getglobalstandings.php"; 

	/// <summary>
	/// Shape of the server's JSON reply. JsonUtility matches keys to these field names exactly, so
	/// renaming a field, or a Text object in the canvas, breaks the match. A key absent from the
	/// reply leaves its field null.
	/// </summary>
	[Serializable]
	private class MyObject{
		public string standing0;
		public string standing1;
		public string standing2;
		public string standing3;
		public string standing4;
		public string standing5;
		public string standing6;
		public string standing7;
		public string standing8;
		public string standing9;

		public string standingscore0;
		public string standingscore1;
		public string standingscore2;
		public string standingscore3;
		public string standingscore4;
		public string standingscore5;
		public string standingscore6;
		public string standingscore7;
		public string standingscore8;
		public string standingscore9;
	}

	// Use this for initialization
	IEnumerator Start()
	{
		// Both values are read from PlayerPrefs, which must have been stored earlier by whatever
		// code writes the "fbname" and "fbid" keys.
		fbname = PlayerPrefs.GetString("fbname");
		fbid = PlayerPrefs.GetString("fbid");

		WWWForm form = new WWWForm();
		form.AddField("fbid", fbid);
		form.AddField("fbname", fbname);

		WWW download = new WWW(highscore_url, form);
		// Yielding the WWW suspends this coroutine until the request completes, so error and text
		// are only read after the reply exists.
		yield return download;

		if(!string.IsNullOrEmpty(download.error)) {
			print( "Error downloading: " + download.error );
		} 
		else {
			Debug.Log(download.text);
			MyObject obj1 = JsonUtility.FromJson<MyObject>(download.text);
			Debug.Log("Global Standings Managerrrrrrrrrrrrrr=" + obj1.standing1 + ", " + obj1.standingscore1 + ", " + obj1.standing2 + ", " + obj1.standingscore2 + ", " + obj1.standing3 + ", " + obj1.standingscore3 + ", " + obj1.standing4 + ", " + obj1.standingscore4 + ", " + obj1.standing5 + ", " + obj1.standingscore5 + ", " + obj1.standing6 + ", " + obj1.standingscore6 + ", " + obj1.standing7 + ", " + obj1.standingscore7 + ", " + obj1.standing8 + ", " + obj1.standingscore8 + ", " + obj1.standing9 + ", " + obj1.standingscore9 + ", " + obj1.standing0 + ", " + obj1.standingscore0);

			// An active object named StandingsCanvas must exist when the reply arrives, because
			// GameObject.Find only returns active objects.
			GameObject StandingCanvas = GameObject.Find("StandingsCanvas");

			Text[] textValue = StandingCanvas.GetComponentsInChildren<Text>();

			// Every Text child is tested against all twenty names, so every Text with a matching
			// name is filled. Children whose names match nothing keep their current text.
			for(int i=0; i<textValue.Length; i++){
				if(textValue[i].name == "standing0"){
					textValue[i].text = obj1.standing0;
				}
				if(textValue[i].name == "standing1"){
					textValue[i].text = obj1.standing1;
				}
				if(textValue[i].name == "standing2"){
					textValue[i].text = obj1.standing2;
				}
				if(textValue[i].name == "standing3"){
					textValue[i].text = obj1.standing3;
				}
				if(textValue[i].name == "standing4"){
					textValue[i].text = obj1.standing4;
				}
				if(textValue[i].name == "standing5"){
					textValue[i].text = obj1.standing5;
				}
				if(textValue[i].name == "standing6"){
					textValue[i].text = obj1.standing6;
				}
				if(textValue[i].name == "standing7"){
					textValue[i].text = obj1.standing7;
				}
				if(textValue[i].name == "standing8"){
					textValue[i].text = obj1.standing8;
				}
				if(textValue[i].name == "standing9"){
					textValue[i].text = obj1.standing9;
				}

				if(textValue[i].name == "standingscore0"){
					textValue[i].text = obj1.standingscore0;
				}
				if(textValue[i].name == "standingscore1"){
					textValue[i].text = obj1.standingscore1;
				}
				if(textValue[i].name == "standingscore2"){
					textValue[i].text = obj1.standingscore2;
				}
				if(textValue[i].name == "standingscore3"){
					textValue[i].text = obj1.standingscore3;
				}
				if(textValue[i].name == "standingscore4"){
					textValue[i].text = obj1.standingscore4;
				}
				if(textValue[i].name == "standingscore5"){
					textValue[i].text = obj1.standingscore5;
				}
				if(textValue[i].name == "standingscore6"){
					textValue[i].text = obj1.standingscore6;
				}
				if(textValue[i].name == "standingscore7"){
					textValue[i].text = obj1.standingscore7;
				}
				if(textValue[i].name == "standingscore8"){
					textValue[i].text = obj1.standingscore8;
				}
				if(textValue[i].name == "standingscore9"){
					textValue[i].text = obj1.standingscore9;
				}

			}

		}
	}





}
