using Assets.NordeDor.Unity.Framework.Screen.engine.Base;
using UnityEngine;

namespace Assets.Main.TicTacToeGlow.src.app.screens.popup
{
    // The exit confirmation (Popup/ExitGamePopup): Exit quits the application, Back closes the popup.
    public class ExitGamePopupView : BasePopupScreen
    {
        public void ExitClick()
        {
            AnalyticsHelper.LogEvent("Button - Click", "ExitGame - Exit", string.Empty);
            Application.Quit();
        }
    }
}
