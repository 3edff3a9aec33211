/*
 * Gives each notification a name whose number is the matching NotificationsIds constant, so
 * scheduling code can pass either form and refer to the same notification.
 */
using Assets.Main.TicTacToeGlow.src.app.helpers;

namespace Assets.Main.TicTacToeGlow.src.app.controllers {
    public enum NotificationId {
        NOTIFICATION_LEAGUE_ENDING_ID = NotificationsIds.LEAGUE_UPFRONT_NOTIFICATION_ID,

        NOTIFICATION_LEAGUE_ENDED_ID = NotificationsIds.LEAGUE_NOTIFICATION_ID,

        NOTIFICATION_REMINDER_24_HOURS_ID = NotificationsIds.REMINDER_24_HOURS_NOTIFICATION_ID,

        NOTIFICATION_REMINDER_72_HOURS_ID = NotificationsIds.REMINDER_72_HOURS_NOTIFICATION_ID,

        NOTIFICATION_ENERGY_REFILL_ID = NotificationsIds.ENERGY_REFFIL_NOTIFICATION_ID,

        NOTIFICATION_PROMO_GAME_ID = NotificationsIds.NEW_GAME_UNLOCKED_NOTIFICATION_ID
    }
}
