/*
 * SelectedGame charges the entry cost of the game stored in "CurGame" and starts that game's
 * level. It finds the Text named "Credit" under "HUDCanvas" and reads the stored credit. For games
 * 1–6 it reads "EntryGameN"; if the credit covers the cost, it saves the reduced credit, shows it,
 * stores the gun level in "GunPower" and loads the level by name. Otherwise it only logs. Nothing
 * happens without a "CurGame" key.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TourEntryManager : MonoBehaviour
{
    private int nCurGame;
    /// <summary>
    /// Position of the "Credit" label in textValue; if no label has that name it keeps its last
    /// value, which starts at 0.
    /// </summary>
    private int nCreditTextIndex;
    /// <summary>
    /// Kept between calls, so if the "Credit" key is missing the last value read, or 0, is used.
    /// </summary>
    private int nCredit;
    private int nEntryCoin;
    private Text[] textValue;

    public void SelectedGame()
    {
        GameObject theHUDCanvas = GameObject.Find("HUDCanvas");
        textValue = theHUDCanvas.GetComponentsInChildren<Text>();
        // Linear scan; the first Text named "Credit" wins.
        for(int i=0; i < textValue.Length; i++)
        {
            if(textValue[i].name == "Credit")
            {
                nCreditTextIndex = i;
                break;
            }
        }
        if (PlayerPrefs.HasKey("Credit"))
        {
            nCredit = PlayerPrefs.GetInt("Credit");
        }

        if (PlayerPrefs.HasKey("CurGame"))
        {
            nCurGame = PlayerPrefs.GetInt("CurGame");
            switch (nCurGame)
            {
                case 1:
                    // PlayerPrefs.GetInt returns 0 for a missing key, so a game with no stored
                    // cost is entered without reducing credit.
                    nEntryCoin = PlayerPrefs.GetInt("EntryGame1");
                    // Example: credit 10 and cost 3 store and show 7; credit 2 against cost 3 only
                    // logs.
                    if(nCredit >= nEntryCoin)
                    {
                        PlayerPrefs.SetInt("Credit", nCredit - nEntryCoin);  //use ticket for game 1.
                        textValue[nCreditTextIndex].text = (nCredit - nEntryCoin).ToString();
                        // The pickups, shooting and bullet scripts read this key, so each game
                        // starts at its own gun level.
                        PlayerPrefs.SetInt("GunPower", 1);         //set use gun type1.
                        Application.LoadLevel("Level 01");
                    }
                    else
                    {
                        Debug.Log("Out of Coin!!!!!!!");
                    }
                    break;
                case 2:
                    nEntryCoin = PlayerPrefs.GetInt("EntryGame2");
                    if (nCredit >= nEntryCoin)
                    {
                        PlayerPrefs.SetInt("Credit", nCredit - nEntryCoin);  //use ticket for game 2.
                        textValue[nCreditTextIndex].text = (nCredit - nEntryCoin).ToString();
                        PlayerPrefs.SetInt("GunPower", 2);        //set use gun type2.
                        Application.LoadLevel("Level 02");
                    }
                    else
                    {
                        Debug.Log("Out of Coin!!!!!!!");
                    }
                    break;
                case 3:
                    nEntryCoin = PlayerPrefs.GetInt("EntryGame3");
                    if (nCredit >= nEntryCoin)
                    {
                        PlayerPrefs.SetInt("Credit", nCredit - nEntryCoin);  //use ticket for game 3.
                        textValue[nCreditTextIndex].text = (nCredit - nEntryCoin).ToString();
                        PlayerPrefs.SetInt("GunPower", 3);       //set use gun type3.
                        Application.LoadLevel("Level 03");
                    }
                    else
                    {
                        Debug.Log("Out of Coin!!!!!!!");
                    }
                    break;
                case 4:
                    nEntryCoin = PlayerPrefs.GetInt("EntryGame4");
                    if (nCredit >= nEntryCoin)
                    {
                        PlayerPrefs.SetInt("Credit", nCredit - nEntryCoin);  //use ticket for game 4.
                        textValue[nCreditTextIndex].text = (nCredit - nEntryCoin).ToString();
                        PlayerPrefs.SetInt("GunPower", 4);       //set use gun type4.
                        Application.LoadLevel("Level 04");
                    }
                    else
                    {
                        Debug.Log("Out of Coin!!!!!!!");
                    }
                    break;
                case 5:
                    nEntryCoin = PlayerPrefs.GetInt("EntryGame5");
                    if (nCredit >= nEntryCoin)
                    {
                        PlayerPrefs.SetInt("Credit", nCredit - nEntryCoin);  //use ticket for game 5.
                        textValue[nCreditTextIndex].text = (nCredit - nEntryCoin).ToString();
                        PlayerPrefs.SetInt("GunPower", 5);       //set use gun type5.
                        Application.LoadLevel("Level 05");
                    }
                    else
                    {
                        Debug.Log("Out of Coin!!!!!!!");
                    }
                    break;
                case 6:
                    nEntryCoin = PlayerPrefs.GetInt("EntryGame6");
                    if (nCredit >= nEntryCoin)
                    {
                        PlayerPrefs.SetInt("Credit", nCredit - nEntryCoin);  //use ticket for game 6.
                        textValue[nCreditTextIndex].text = (nCredit - nEntryCoin).ToString();
                        // Game 6 starts at gun level 5, the same as game 5.
                        PlayerPrefs.SetInt("GunPower", 5);       //set use gun type5.
                        Application.LoadLevel("Level 06");
                    }
                    else
                    {
                        Debug.Log("Out of Coin!!!!!!!");
                    }
                    break;
                default:
                    // A "CurGame" outside 1–6 charges nothing and loads nothing.
                    print("Incorrect intelligence CurGame.");
                    break;
            }
        }
    }

}
