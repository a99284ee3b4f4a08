using UnityEngine;
using UnityEngine.UI;

namespace CompleteProject
{
    /// <summary>
    /// Shows the static score, which any script can change directly.
    /// </summary>
    public class ScoreManager : MonoBehaviour
    {
        /// <summary>
        /// Static, so one value is shared by all instances and it survives scene loads until Awake
        /// resets it.
        /// </summary>
        public static int score;        // The player's score.
        
        
        Text text;                      // Reference to the Text component.
        
        
        void Awake ()
        {
            // Set up the reference.
            text = GetComponent <Text> ();
            
            // Reset the score.
            score = 0;
        }
        
        
        void Update ()
        {
            // Set the displayed text to be the word "Score" followed by the score value.
            text.text = "Score: " + score;
        }
    }
}
