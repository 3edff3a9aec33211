/*
 * Integer ids for the app's local notifications, one per kind; the six values run consecutively
 * from 1555, so no two kinds share an id.
 */
namespace Assets.Main.TicTacToeGlow.src.app.helpers {
    public static class NotificationsIds {
        public const int LEAGUE_UPFRONT_NOTIFICATION_ID = 1555;

        public const int LEAGUE_NOTIFICATION_ID = 1556;

        public const int REMINDER_24_HOURS_NOTIFICATION_ID = 1557;

        public const int REMINDER_72_HOURS_NOTIFICATION_ID = 1558;

        public const int ENERGY_REFFIL_NOTIFICATION_ID = 1559;

        public const int NEW_GAME_UNLOCKED_NOTIFICATION_ID = 1560;
    }
}
