/*
 * At scene start, a coroutine posts the player's stored "fbid", "fbname", current game number and
 * six game scores to a score server, together with a WIN or FAIL status. It then parses the JSON
 * reply and copies every field back into PlayerPrefs under the same names, so other screens can
 * read standings, scores, rank and wins. Scores are stored as floats and sent as six-digit strings
 * made by readablescore. On a network error it only prints the error, and stored standings keep
 * their earlier values.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class UploadResultManager : MonoBehaviour
{
    /// <summary>
    /// The form below is posted here; its JSON reply must use MyObject's field names.
    /// </summary>
    private string highscore_url = "http://scores.example/myapplocation/unity/uploadresult_gettop10.php";
    private string fbname;
    private string fbid;
    private string game1score;
    private string game2score;
    private string game3score;
    private string game4score;
    private string game5score;
    private string game6score;
    /// <summary>
    /// Game number sent to the server; stays null if "CurGame" is missing or outside 1–6.
    /// </summary>
    private string game;

    private int nCurGame;

    /// <summary>
    /// JsonUtility fills only public fields of a serializable class, matched by name; keys absent
    /// from the reply leave their field null.
    /// </summary>
    [System.Serializable]
    private class MyObject
    {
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
        public string rank;
        public string win1;
        public string win2;
        public string win3;
        public string win4;
        public string win5;
        public string win6;
        public string windate1;
        public string windate2;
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
        if (PlayerPrefs.HasKey("CurGame"))
        {
            nCurGame = PlayerPrefs.GetInt("CurGame");
            // Only 1–6 set a game number; any other value prints a message, and the upload still
            // goes ahead.
            switch (nCurGame)
            {
                case 1:
                    game = "1";
                    break;
                case 2:
                    game = "2";
                    break;
                case 3:
                    game = "3";
                    break;
                case 4:
                    game = "4";
                    break;
                case 5:
                    game = "5";
                    break;
                case 6:
                    game = "6";
                    break;
                default:
                    print("Incorrect intelligence CurGame.");
                    break;
            }
        }

        fbname = PlayerPrefs.GetString("fbname");
        fbid = PlayerPrefs.GetString("fbid");
        // PlayerPrefs.GetFloat returns 0 for a missing key, which readablescore turns into
        // "000000".
        game1score = readablescore(PlayerPrefs.GetFloat("game1score"));
        game2score = readablescore(PlayerPrefs.GetFloat("game2score"));
        game3score = readablescore(PlayerPrefs.GetFloat("game3score"));
        game4score = readablescore(PlayerPrefs.GetFloat("game4score"));
        game5score = readablescore(PlayerPrefs.GetFloat("game5score"));
        game6score = readablescore(PlayerPrefs.GetFloat("game6score"));

        WWWForm form = new WWWForm();
        form.AddField("fbid", fbid);
        form.AddField("fbname", fbname);
        form.AddField("game", game);
        form.AddField("game1score", game1score);
        form.AddField("game2score", game2score);
        form.AddField("game3score", game3score);
        form.AddField("game4score", game4score);
        form.AddField("game5score", game5score);
        form.AddField("game6score", game6score);
        // Both conditions must hold; for example, "WIN" with "isTourGame" 0 is still reported as
        // FAIL.
        if("WIN" == PlayerPrefs.GetString("CurGameStatus") && PlayerPrefs.GetInt("isTourGame") == 1)
        {
            form.AddField("gamestatus", "WIN");
        }
        else
        {
            form.AddField("gamestatus", "FAIL");
        }
    
        // A WWW built with a form sends a POST request.
        WWW download = new WWW(highscore_url, form);
        // Unity runs an IEnumerator Start as a coroutine, so execution pauses here until the
        // request finishes.
        yield return download;
        if (!string.IsNullOrEmpty(download.error))
        {
            print("Error downloading: " + download.error);
        }
        else
        {
            Debug.Log(download.text);

            // The reply text is parsed as one JSON object into MyObject.
            MyObject obj = JsonUtility.FromJson<MyObject>(download.text);
            Debug.Log("UploadResultManagerrrrrrrrrrrrrr=" + obj.standing1 + ", " + obj.standingscore1 + ", " + obj.standing2 + ", " + obj.standingscore2 + ", " + obj.standing3 + ", " + obj.standingscore3 + ", " + obj.standing4 + ", " + obj.standingscore4 + ", " + obj.standing5 + ", " + obj.standingscore5 + ", " + obj.standing6 + ", " + obj.standingscore6 + ", " + obj.standing7 + ", " + obj.standingscore7 + ", " + obj.standing8 + ", " + obj.standingscore8 + ", " + obj.standing9 + ", " + obj.standingscore9 + ", " + obj.standing0 + ", " + obj.standingscore0 + ", " + obj.rank + ", " + obj.win1 + ", " + obj.win2 + ", " + obj.win3 + ", " + obj.win4 + ", " + obj.win5 + ", " + obj.win6 + ", " + obj.windate1+ ", " + obj.windate2);
            
            // Each key mirrors a MyObject field name, so readers of these keys depend on the
            // server's field names.
            PlayerPrefs.SetString("standing0", obj.standing0);
            PlayerPrefs.SetString("standing1", obj.standing1);
            PlayerPrefs.SetString("standing2", obj.standing2);
            PlayerPrefs.SetString("standing3", obj.standing3);
            PlayerPrefs.SetString("standing4", obj.standing4);
            PlayerPrefs.SetString("standing5", obj.standing5);
            PlayerPrefs.SetString("standing6", obj.standing6);
            PlayerPrefs.SetString("standing7", obj.standing7);
            PlayerPrefs.SetString("standing8", obj.standing8);
            PlayerPrefs.SetString("standing9", obj.standing9);
            PlayerPrefs.SetString("rank", obj.rank);
            PlayerPrefs.SetString("win1", obj.win1);
            PlayerPrefs.SetString("win2", obj.win2);
            PlayerPrefs.SetString("win3", obj.win3);
            PlayerPrefs.SetString("win4", obj.win4);
            PlayerPrefs.SetString("win5", obj.win5);
            PlayerPrefs.SetString("win6", obj.win6);
            PlayerPrefs.SetString("windate1", obj.windate1);
            PlayerPrefs.SetString("windate2", obj.windate2);

            PlayerPrefs.SetString("standingscore0", obj.standingscore0);
            PlayerPrefs.SetString("standingscore1", obj.standingscore1);
            PlayerPrefs.SetString("standingscore2", obj.standingscore2);
            PlayerPrefs.SetString("standingscore3", obj.standingscore3);
            PlayerPrefs.SetString("standingscore4", obj.standingscore4);
            PlayerPrefs.SetString("standingscore5", obj.standingscore5);
            PlayerPrefs.SetString("standingscore6", obj.standingscore6);
            PlayerPrefs.SetString("standingscore7", obj.standingscore7);
            PlayerPrefs.SetString("standingscore8", obj.standingscore8);
            PlayerPrefs.SetString("standingscore9", obj.standingscore9);
        }

    }
    /// <summary>
    /// Splits a packed score into three two-digit groups. Example: 12345 gives hh 12345/6000 = 2;
    /// mm becomes 12345-12000 = 345, then 345/100 = 3; ss = 12345-(12000+300) = 45; the result is
    /// "020345".
    /// </summary>
    private string readablescore(float ingamerescore)
    {
        int hh, mm, ss;
        string retstr;

        // The cast drops any fraction toward zero, so 12345.9 is read as 12345.
        int score = (int)ingamerescore;
        
        // Integer division; each hh unit is 6000 (60 times 100) in the packed value.
        hh = score / 6000;
        // Removes the hh part, leaving minutes times 100 plus the remainder.
        mm = score - hh * 60 * 100;
        mm = mm / 100;
        // Whatever remains after the hh and mm parts becomes ss.
        ss = score - (hh * 60 * 100 + mm * 100);
        // The "00" format pads to at least two digits; an hh of 100 or more gives a longer string.
        retstr = hh.ToString("00") + mm.ToString("00") + ss.ToString("00");
        return retstr;
    }
}
