/*
 * Shows two debug text lines on screen, fed from static fields that any code can set through
 * SetMesaage. Start hides both labels and turns the component off when DebugMode is false, so
 * Update never runs outside debug mode. DebugMode therefore has to be set before Start for the
 * labels to appear.
 */
using Nordedor.Framework.UnityComponents.Goals;
using Assets.Main.TicTacToeGlow.src.game.def;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.TicTacToeGlow.src.app
{
    public class DebugComponent : MonoBehaviour
    {
        public static bool DebugMode;
        public static string _infoMessage = "Debug note";
        public static string _infoMessage2 = "Debug note2";

        public Text _DebugInfo;
        public Text _DebugInfo2;

      

        private void Start()
        {
            _DebugInfo.gameObject.SetActive(DebugMode);
            _DebugInfo2.gameObject.SetActive(DebugMode);
            enabled = DebugMode;
        }

        private void Update()
        {
            if (DebugMode)
            {
                _DebugInfo.text = _infoMessage;
                _DebugInfo2.text = _infoMessage2;
            }
        }

        /// <summary>
        /// Number 1 sets the first line, and any other number sets the second.
        /// </summary>
        public static void SetMesaage(int number, string msg)
        {
            if (number == 1)
                _infoMessage = msg;
            else
                _infoMessage2 = msg;
        }
    }
}
