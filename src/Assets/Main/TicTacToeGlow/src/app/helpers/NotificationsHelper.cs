/*
 * Schedules and cancels local Android notifications for league deadlines, return reminders, energy
 * refill and the promoted game. SetOnExitNotifications and CancelOnExitNotifications pair up the
 * reminder and promo notifications around leaving and re-entering the app. League notifications
 * are added only while the league timer runs. Energy notifications are handled separately through
 * their own set and cancel methods.
 */
using System;
using Assets.Main.TicTacToeGlow.src.app.controllers;
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.Main.TicTacToeGlow.src.game.def;
using Assets.NotificationsAndroid;
using Nordedor.Framework.UnityComponents.EnergySystems;
using Nordedor.Framework.UnityComponents.Utils;
using Nordedor.Framework.Utils.Extensions;
using Nordedor.Framework.Utils.TimeManazment;


namespace Assets.Main.TicTacToeGlow.src.app.helpers
{
    public static class NotificationsHelper
    {
        /// <summary>
        /// Schedules two notifications from the league timer's expiry value: one 10*60 = 600
        /// earlier, and one at expiry.
        /// </summary>
        public static void SetLeagueNotifications()
        {
            TimerInfoVO leagueTimerInfo = TimeManager.Instance.GetTimerInfo("LeaderboardLeagueTimer");
            Log.Debug((long)TimeManager.GetTimerInfoExpireteTime(leagueTimerInfo));
            string receiverId = GameConstants.NOTIFICATION_PARAM_LEAGUE;
            LocalNotification.SendNotification((int)NotificationId.NOTIFICATION_LEAGUE_ENDING_ID, (long)TimeManager.GetTimerInfoExpireteTime(leagueTimerInfo) - 10*60, I2.Loc.ScriptLocalization.Notifications.Notification_League_Caption_Ending, I2.Loc.ScriptLocalization.Notifications.Notifications_League_Desc_Ending, UnityEngine.Color.white, receiverId, false, true, true);
            LocalNotification.SendNotification((int)NotificationId.NOTIFICATION_LEAGUE_ENDED_ID, (long)TimeManager.GetTimerInfoExpireteTime(leagueTimerInfo), I2.Loc.ScriptLocalization.Notifications.Notifications_League_Caption_Ended, I2.Loc.ScriptLocalization.Notifications.Notification_League_Desc_Ended, UnityEngine.Color.white, receiverId, false, true, true);
        }

        public static void CancelReminders()
        {
            LocalNotification.CancelNotification((int)NotificationId.NOTIFICATION_REMINDER_24_HOURS_ID);
            LocalNotification.CancelNotification((int)NotificationId.NOTIFICATION_REMINDER_72_HOURS_ID);
        }

        /// <summary>
        /// Range(1, 17) with integers gives 1 to 16, and the loop draws again until the two numbers
        /// differ, so the 24-hour and 72-hour reminders use different description texts.
        /// </summary>
        public static void SetReminders()
        {
            int rnd1 = UnityEngine.Random.Range(1, 17);
            int rnd2 = UnityEngine.Random.Range(1, 17);
            while (rnd1 == rnd2)
                rnd2 = UnityEngine.Random.Range(1, 17);
            Log.Debug("Setting reminders");
            LocalNotification.SendNotification((int)NotificationId.NOTIFICATION_REMINDER_24_HOURS_ID, new TimeSpan(1, 0, 0, 0), I2.Loc.ScriptLocalization.Notifications.Notification_Reminder_24Hour_Caption, I2.Loc.ScriptLocalization.Get(string.Format("Notifications/Notifications_Reminder_Description_{0}", rnd1)));
            LocalNotification.SendNotification((int)NotificationId.NOTIFICATION_REMINDER_72_HOURS_ID, new TimeSpan(3, 0, 0, 0), I2.Loc.ScriptLocalization.Notifications.Notification_Reminder_72Hour_Caption, I2.Loc.ScriptLocalization.Get(string.Format("Notifications/Notifications_Reminder_Description_{0}", rnd2)));
        }

        /// <summary>
        /// Only the campaign energy system is checked, and only when it is below its maximum. The
        /// time to full is the remaining whole refills times the interval, plus the time left on
        /// the current refill. For example, max 5, value 2, interval 600 and 120 remaining gives
        /// 2*600+120 = 1320.
        /// </summary>
        public static void SetEnergyRefillNotification()
        {
            if (MonoEnegrySystem.IsActive())
            {
                EnergySystem energySystem = MonoEnegrySystem.GetActive(EnergySystemType.Campaing);
                if (energySystem != null && energySystem._Value < energySystem._MaxValue)
                {
                    int refillsRemainig = energySystem._MaxValue - energySystem._Value - 1;
                    long fullRefillTime = refillsRemainig * (long)energySystem._RefillInterval + (long)energySystem._TimeForRefreshRemainig;

                    LocalNotification.SendNotification((int)NotificationId.NOTIFICATION_ENERGY_REFILL_ID, fullRefillTime, I2.Loc.ScriptLocalization.Notifications.Notifications_Energy_is_Full_1_caption, I2.Loc.ScriptLocalization.Notifications.Notifications_Energy_is_Full_1_desc, UnityEngine.Color.white, string.Empty, false, true,true);
                }
            }
        }

        public static void CancelEnergyRefillNotification()
        {
            LocalNotification.CancelNotification((int)NotificationId.NOTIFICATION_ENERGY_REFILL_ID);
        }

        /// <summary>
        /// Skipped once the player has clicked the promo, so players who already opened the new
        /// game get no notification.
        /// </summary>
        public static void SetNewGameNotification()
        {

            if (!GameModel.Instance._GameState._SuperLinesGameState._PromoClicked)
            {
                LocalNotification.SendNotification((int)NotificationId.NOTIFICATION_PROMO_GAME_ID, 900, I2.Loc.ScriptLocalization.Notifications.Notifications_New_Game_unlocked_caption, I2.Loc.ScriptLocalization.Notifications.Notifications_New_Game_unlocked_desc, UnityEngine.Color.white, string.Empty, false, true, true);
            }
        }

        public static void CancelNewGameNotification()
        {
            LocalNotification.CancelNotification((int)NotificationId.NOTIFICATION_PROMO_GAME_ID);
        }

        public static void SetOnExitNotifications()
        {
            SetReminders();
            SetNewGameNotification();
            if (TimeManager.Instance.IsRunning("LeaderboardLeagueTimer"))
            {
                SetLeagueNotifications();
            }
        }

        /// <summary>
        /// League and energy notifications are not cancelled here.
        /// </summary>
        public static void CancelOnExitNotifications()
        {
            CancelReminders();
            CancelNewGameNotification();
        }
    }
}
