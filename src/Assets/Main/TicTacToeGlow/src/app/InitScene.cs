/*
 * Opens the first screen when the scene starts. If LoadState holds a pending screen, that screen
 * is shown with the main menu given as a second argument, and a "Notification Start" is logged.
 * Otherwise the main menu opens and a "Basic Start" is logged.
 */
using Nordedor.Framework.UnityComponents.Goals;
using Nordedor.Framework.UnityComponents.Utils;
using Assets.Main.Common.src.GameModels;
using UnityEngine;
using Assets.NordeDor.Unity.Framework.Screen.engine;

namespace Assets.Main.TicTacToeGlow.src.app
{
    public class InitScene : MonoBehaviour
    {
        private void Start()
        {

            if (LoadState._LoadScreen != null)
            {
                Log.Debug("Notification Start in init screen " + LoadState._LoadScreen._ScreenId);
                AnalyticsHelper.LogEvent("Start", "Notification Start", string.Empty);
                ScreenHolder.Instance.ShowScreen(LoadState._LoadScreen, ScreenIds.MainMenuScreen);
            }
            else
            {
                ScreenHolder.Instance.ShowScreen(ScreenIds.MainMenuScreen);
                AnalyticsHelper.LogEvent("Start", "Basic Start", string.Empty);
            }
            
            Log.Debug("init finished");
        }

        private void Update()
        {
        }
    }
}
