/*
 * Shared colors for the line game, held in public static fields that any code can reassign.
 */
using UnityEngine;

namespace Assets.Main.Draw_Lines_Extra.Scripts.Utility
{
    public class Colors
    {

        public static Color greenColor = Color.green;
        public static Color whiteColor = Color.white;
        public static Color yellowColor = Color.yellow;
        /// <summary>
        /// Dividing by 255 scales every channel, alpha included, so this is (1, 0, 0, 1).
        /// </summary>
        public static Color redColor = new Color(255f, 0f, 0f, 255f) / 255f;
        public static Color cyanColor = new Color(0f, 255f, 255f, 255f) / 255f;
    }
}
