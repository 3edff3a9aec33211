/*
 * String keys under which the app's saved state is stored and read back. Most keys share the
 * GameState_ prefix, one per slice of state such as score, statistics, each game's own state,
 * owned products, owned boosts and configuration. Keys must stay distinct and unchanged, because
 * data saved under an old string would no longer be found. Constant names do not always match
 * their values.
 */
namespace Assets.Main.TicTacToeGlow.src.app.model {
    public static class GameModelConstants {
        public const string GAME_STATE = "GameState";

        public const string TIMER_MANAGER = "TimeManagerId";

        public const string CHECK_UPDATE = "CheckUpdateId";

        public const string CROSSPROMO = "CrossPromoId";

        public const string GAME_STATE_SCORE = "GameState_Score";

        public const string GAME_STATE_STATISTICS = "GameState_Statistics";

        public const string GAME_STATE_GLOW_CHESS_STATE = "GameState_GlowChessState";

        public const string GAME_STATE_TIC_TAC_TOE_STATE = "GameState_TicTacToeState";

        public const string GAME_STATE_SUPER_LINES_STATE = "GameState_SuperLinesState";

        public const string GAME_STATE_BUBBLE_SHHOTER_STATE = "GameState_BubbleShoterState";

        public const string GAME_STATE_LEVEL_STATS = "GameState_LevelStats";

        public const string GAME_STATE_UNIQUE_EVENTS = "GameState_UniqueEvents";

        public const string GAME_STATE_PRODUCTS_OWNED = "GameState_ProductOwnedIdList";

        public const string GAME_STATE_BOOSTS_OWNED = "GameState_BoostsOwnedList";

        public const string GAME_STATE_CONFIGURATION = "GameState_Configuration";
    }
}
