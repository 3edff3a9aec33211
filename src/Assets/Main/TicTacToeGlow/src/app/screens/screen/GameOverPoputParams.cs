/*
 * A smaller result bundle with the same score and flag fields as GameOverPopupParams, plus a back
 * screen name stored as a string.
 */
using Assets.Main.TicTacToeGlow.src.app.model;

namespace Assets.Main.TicTacToeGlow.src.app.screens.screen
{
    public class GameOverPoputParams
    {
        public int _Score;
        public int _ScoreWin;
        public LevelStatsVO _LevelStats;
        public bool _CanGoToNextLevel;
        public bool _NextLocked;
        public bool _CanShowRateUs;
        public bool _PlayerAdvanced;
        public string _BackScreen;
    }
}
