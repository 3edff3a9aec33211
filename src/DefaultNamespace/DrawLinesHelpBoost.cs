/*
 * Adds the boost amount to the line-drawing help count stored under the HelpCount preference,
 * saving immediately so the grant outlasts the session.
 */
using UnityEngine;

namespace DefaultNamespace
{
    public class DrawLinesHelpBoost : IRewardBoost
    {
        public DrawLinesHelpBoost(int value)
        {
            Value = value;
        }
        
        public int Value { get; set; }
        public void Claim()
        {
            if (PlayerPrefs.HasKey("HelpCount"))
            {
                int value = PlayerPrefs.GetInt("HelpCount");
                PlayerPrefs.SetInt("HelpCount", (value + Value));
                PlayerPrefs.Save();
            }
            else
            {
                // On a first claim ever, a Value of 5 stores 25, not 5.
                PlayerPrefs.SetInt("HelpCount", (20 + Value));
                PlayerPrefs.Save();
            }
        }
    }
}
