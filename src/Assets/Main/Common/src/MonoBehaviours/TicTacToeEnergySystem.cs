/*
 * Adapts the base energy system to this game: a low-energy event opens the LowEnergyPopup screen,
 * and pausing the app schedules an energy-refill notification while resuming cancels it, after the
 * base pause handling runs.
 */
using Assets.NordeDor.Unity.Framework.GameModels;
using UnityEngine;

namespace Assets.Main.Common.src.MonoBehaviours
{
    public class TicTacToeEnergySystem : MonoEnegrySystem
    {
        protected override void LowEnergyPopup(EnergySystem system)
        {
            src.Screen.engine.ScreenHolder.Instance.ShowScreen(src.Screen.engine.ScreenIds.LowEnergyPopup);
        }

        protected override void OnApplicationPause(bool pause)
        {
            base.OnApplicationPause(pause);

            if (pause)
            {
                TicTacToeGlow.src.app.helpers.NotificationsHelper.SetEnergyRefillNotification();
            }
            else
            {
                TicTacToeGlow.src.app.helpers.NotificationsHelper.CancelEnergyRefillNotification();
            }
        }
    }
}
