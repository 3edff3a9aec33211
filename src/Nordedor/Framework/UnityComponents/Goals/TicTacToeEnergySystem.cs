/*
 * Specializes the base energy system through two overrides: the low-energy hook picks one of two
 * popup screens based on connectivity, and the pause hook runs the base pause handling before
 * scheduling or cancelling the refill reminder.
 */
using Assets.Main.TicTacToeGlow.src.app.helpers;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Nordedor.Framework.UnityComponents.EnergySystems;

namespace Nordedor.Framework.UnityComponents.Goals
{
    public class TicTacToeEnergySystem : MonoEnegrySystem
    {

        public TicTacToeEnergySystem() : base()
        {
          
        }

        protected override void LowEnergyPopup(EnergySystem system)
        {
            // Exactly one screen is shown per call; there is no fallback when the check is false
            // for other reasons.
            if (Nordedor.Framework.Utils.Helpers.InternetChecker.Instance.IsInternetAvailable)
            {
                ScreenHolder.Instance.ShowScreen(ScreenIds.LowEnergyPopup);
            }
            else {

                ScreenHolder.Instance.ShowScreen(ScreenIds.NoInternetPopup);

            }
        }

        protected override void OnApplicationPause(bool pause)
        {
            // The base handling runs first on every pause change, whatever the value of pause.
            base.OnApplicationPause(pause);

            if (pause)
            {
                NotificationsHelper.SetEnergyRefillNotification();
            }
            else {

                NotificationsHelper.CancelEnergyRefillNotification();

            }
        }
    }
}
