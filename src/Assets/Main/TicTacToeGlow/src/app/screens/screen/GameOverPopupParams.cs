/*
 * Carries a finished game's outcome from a grid screen to the game-over popup: scores, result,
 * level stats, and flags for the next level, rate-us, leaderboard advance and win graphic.
 */
using Assets.Main.Common.src.GameModels.Enums;
using Assets.Main.TicTacToeGlow.src.app.model;
using UnityEngine;

namespace Assets.Main.TicTacToeGlow.src.app.screens.screen
{
    public class GameOverPopupParams
    {
        public int _Score;
        public int _ScoreWin;
        public LevelStatsVO _LevelStats;
        public bool _CanGoToNextLevel;
        public bool _NextLocked;
        public bool _CanShowRateUs;
        public bool _PlayerAdvanced;
        public bool _OwerideWin;
        public bool _UseWinGraphic;
        public Sprite _WinGraphic;
        public int _Stars;
        public GameResult _GameResult;
    }
}
