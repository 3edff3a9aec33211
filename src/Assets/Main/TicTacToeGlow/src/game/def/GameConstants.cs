/*
 * Shared game-wide settings: the level data file name, the fade time, and timer keys and durations
 * for undo, daily bonus and bonus video, plus notification parameters.
 */
namespace Assets.Main.TicTacToeGlow.src.game.def
{
    public static class GameConstants
    {
        public static string LEVEL_DATABASE_FILE = "LevelDatabase.xml";

        public static float FADE_IN_TIME = 0.55f;

        public static string UNDO_BUTTON_TIMER_KEY = "UndoButtonTimer";
        public static string DAILY_BONUS_TIMER_KEY = "DailyBonusTimer";
        /// <summary>
        /// The value is in seconds: 3600 * 22 = 79200.
        /// </summary>
        public static float DAILY_BONUS_TIMER_VALUE = 3600 * 22; // 22 h
        public static string BONUS_VIDEO_TIMER_KEY = "BonusVideoTimer";
        public static float BONUS_VIDEO_TIMER_VALUE = 3600 * 4; // 4 h

        public static string NOTIFICATION_PARAM_LEAGUE = "LeagueEnd";
        public static string NOTIFICATION_PARAM_DAILY_BONUS = "DailyBonus";
    }
}
