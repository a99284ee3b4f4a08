/*
 * Shows six per-game countdowns, each with a player name and lead score beside it. Start turns
 * each stored "H:M:S" end time into a seconds total, and FixedUpdate watches the wall clock; every
 * time its second changes, all six totals drop by one and are redrawn. Counting formats a total as
 * HH:MM:SS and loads the SelectGame scene when one reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class CountDownManager : MonoBehaviour
{
    public Text Game1CountDownText, Game2CountDownText, Game3CountDownText, Game4CountDownText, Game5CountDownText, Game6CountDownText;
    public Text fbname1, fbname2, fbname3, fbname4, fbname5, fbname6;
    public Text game1leadscore, game2leadscore, game3leadscore, game4leadscore, game5leadscore, game6leadscore;

    private float hours;
    private float seconds;
    private float minutes;
    private float miniseconds;
    private string sOutTmp;

    /// <summary>
    /// Seconds remaining per game; a game with no stored end time stays 0 until the first tick
    /// takes it below zero.
    /// </summary>
    private int Record1, Record2, Record3, Record4, Record5, Record6;
    private int nMin, nHour, nSec, nMiliSec;
    private string sTmp;

    private string servertime, game1endtime, game2endtime, game3endtime;
    private string[] strGameEndTime;

    /// <summary>
    /// Last wall-clock second seen; it starts at 0, so the first step in any other second ticks at
    /// once.
    /// </summary>
    private int mySeconds;
    private int myMillisecond;

    private string sfbname1, sfbname2, sfbname3, sgame1leadscore, sgame2leadscore, sgame3leadscore;
    
    void Start()
    {
        if (PlayerPrefs.HasKey("servertime")) { servertime = PlayerPrefs.GetString("servertime"); }
        if (PlayerPrefs.HasKey("game1endtime"))
        {
            sTmp = PlayerPrefs.GetString("game1endtime");
            // Expects at least three colon-separated integer parts; fewer parts, or a part that is
            // not a number, makes the index or int.Parse throw and ends Start there.
            strGameEndTime = sTmp.Split(':');
            nHour = int.Parse(strGameEndTime[0]);
            nMin = int.Parse(strGameEndTime[1]);
            nSec = int.Parse(strGameEndTime[2]);
            // For example, "01:02:05" gives 3600 + 120 + 5 = 3725.
            Record1 = (nHour * 3600) + (nMin * 60) + nSec;
        }
        if (PlayerPrefs.HasKey("game2endtime"))
        {
            sTmp = PlayerPrefs.GetString("game2endtime");
            strGameEndTime = sTmp.Split(':');
            nHour = int.Parse(strGameEndTime[0]);
            nMin = int.Parse(strGameEndTime[1]);
            nSec = int.Parse(strGameEndTime[2]);
            Record2 = (nHour * 3600) + (nMin * 60) + nSec;
        }
        if (PlayerPrefs.HasKey("game3endtime"))
        {
            sTmp = PlayerPrefs.GetString("game3endtime");
            strGameEndTime = sTmp.Split(':');
            nHour = int.Parse(strGameEndTime[0]);
            nMin = int.Parse(strGameEndTime[1]);
            nSec = int.Parse(strGameEndTime[2]);
            Record3 = (nHour * 3600) + (nMin * 60) + nSec;
        }
        if (PlayerPrefs.HasKey("game4endtime"))
        {
            sTmp = PlayerPrefs.GetString("game4endtime");
            strGameEndTime = sTmp.Split(':');
            nHour = int.Parse(strGameEndTime[0]);
            nMin = int.Parse(strGameEndTime[1]);
            nSec = int.Parse(strGameEndTime[2]);
            Record4 = (nHour * 3600) + (nMin * 60) + nSec;
        }
        if (PlayerPrefs.HasKey("game5endtime"))
        {
            sTmp = PlayerPrefs.GetString("game5endtime"); 
            strGameEndTime = sTmp.Split(':');
            nHour = int.Parse(strGameEndTime[0]);
            nMin = int.Parse(strGameEndTime[1]);
            nSec = int.Parse(strGameEndTime[2]);
            Record5 = (nHour * 3600) + (nMin * 60) + nSec;
        }
        if (PlayerPrefs.HasKey("game6endtime"))
        {
            sTmp = PlayerPrefs.GetString("game6endtime");
            strGameEndTime = sTmp.Split(':');
            nHour = int.Parse(strGameEndTime[0]);
            nMin = int.Parse(strGameEndTime[1]);
            nSec = int.Parse(strGameEndTime[2]);
            Record6 = (nHour * 3600) + (nMin * 60) + nSec;
        }

        // These labels keep their scene text when a key is missing.
        if (PlayerPrefs.HasKey("fbname1")) { fbname1.text = PlayerPrefs.GetString("fbname1"); }
        if (PlayerPrefs.HasKey("fbname2")) { fbname2.text = PlayerPrefs.GetString("fbname2"); }
        if (PlayerPrefs.HasKey("fbname3")) { fbname3.text = PlayerPrefs.GetString("fbname3"); }
        if (PlayerPrefs.HasKey("fbname4")) { fbname4.text = PlayerPrefs.GetString("fbname4"); }
        if (PlayerPrefs.HasKey("fbname5")) { fbname5.text = PlayerPrefs.GetString("fbname5"); }
        if (PlayerPrefs.HasKey("fbname6")) { fbname6.text = PlayerPrefs.GetString("fbname6"); }
        if (PlayerPrefs.HasKey("game1leadscore")) 
        {
            sTmp = PlayerPrefs.GetString("game1leadscore");
            // Two inserts make a six-digit score such as "123456" read "12:34:56"; the second
            // index counts the colon already added, and a stored string under four characters
            // makes Insert throw.
            sTmp = sTmp.Insert(2, ":");
            game1leadscore.text = sTmp.Insert(5, ":");
        }
        if (PlayerPrefs.HasKey("game2leadscore"))
        {
            sTmp = PlayerPrefs.GetString("game2leadscore");
            sTmp = sTmp.Insert(2, ":");
            game2leadscore.text = sTmp.Insert(5, ":");
        }
        if (PlayerPrefs.HasKey("game3leadscore"))
        {
            sTmp = PlayerPrefs.GetString("game3leadscore");
            sTmp = sTmp.Insert(2, ":");
            game3leadscore.text = sTmp.Insert(5, ":");
        }
        if (PlayerPrefs.HasKey("game4leadscore"))
        {
            sTmp = PlayerPrefs.GetString("game4leadscore");
            sTmp = sTmp.Insert(2, ":");
            game4leadscore.text = sTmp.Insert(5, ":");
        }
        if (PlayerPrefs.HasKey("game5leadscore"))
        {
            sTmp = PlayerPrefs.GetString("game5leadscore");
            sTmp = sTmp.Insert(2, ":");
            game5leadscore.text = sTmp.Insert(5, ":");
        }
        if (PlayerPrefs.HasKey("game6leadscore"))
        {
            sTmp = PlayerPrefs.GetString("game6leadscore");
            sTmp = sTmp.Insert(2, ":");
            game6leadscore.text = sTmp.Insert(5, ":");
        }
    }

    /// <summary>
    /// Runs every physics step, so a change of second is seen within one step of the clock.
    /// </summary>
    void FixedUpdate()
    {
        CurrentTime();
    }

    void CurrentTime()
    {
        DateTime dt = DateTime.Now;
        int cHour = dt.Hour;
        int cMin = dt.Minute;
        int cSec = dt.Second;
        int cMili = dt.Millisecond;

        // Ticking on a change of second follows the wall clock rather than frame time; a stall
        // longer than a second still drops only one.
        if (mySeconds != cSec)
        {
            mySeconds = cSec;
            DisplayCountDown();
        }
    }

    /// <summary>
    /// All six decrement together, including games with no stored end time.
    /// </summary>
    void DisplayCountDown()
    {
        Record1 -= 1;
        Record2 -= 1;
        Record3 -= 1;
        Record4 -= 1;
        Record5 -= 1;
        Record6 -= 1;
        Game1CountDownText.text = Counting(Record1);
        Game2CountDownText.text = Counting(Record2);
        Game3CountDownText.text = Counting(Record3);
        Game4CountDownText.text = Counting(Record4);
        Game5CountDownText.text = Counting(Record5);
        Game6CountDownText.text = Counting(Record6);
    }

    /// <summary>
    /// Splits seconds into parts with integer division: 3725 gives 3725 / 3600 = 1 hour, 62 - 60 =
    /// 2 minutes and 3725 - 3600 - 120 = 5 seconds, shown as "01:02:05".
    /// </summary>
    string Counting(int Record)
    {
        // hours is a float, but Record / 3600 is integer division done before the assignment, so
        // it holds whole hours.
        hours = Record / 3600;
        minutes = (int)((Record / 60) - (hours * 60));
        seconds = (int)(Record - (hours * 3600) - (minutes * 60));
        sOutTmp = hours.ToString("00") + ":" + minutes.ToString("00") + ":" + seconds.ToString("00");
        // Any of the six reaching 00:00:00 loads "SelectGame"; a negative Record shows as "-01"
        // in the seconds.
        if (hours == 0 && minutes == 0 && seconds == 0) { Application.LoadLevel("SelectGame"); }
        // The load is requested in the middle of the redraw; the remaining games' texts are still
        // set in this call.
        return sOutTmp;
    }
}
