/*
 * Holds, per AI difficulty, a table that turns the player's win streak into a single performance
 * number. Each difficulty owns five ranges, from -10 up to int.MaxValue, and every range carries a
 * one-element list of floats. GetPerfromance picks the table for the difficulty and passes the
 * streak to that table's own lookup, so range matching is decided by LeaderboardPerformance, not
 * here.
 */
using System.Collections.Generic;
using Assets.Main.TicTacToeGlow.src.game.leaderboard;

namespace Assets.Main.TicTacToeGlow.src.game.ai
{
    public static class AIWinStreakPerformance
    {
        /// <summary>
        /// Within each difficulty the value falls as the streak rises, and for a given range Hard
        /// is never above Medium and Medium never above Easy (both Easy and Medium give 0.3 for 6
        /// to 10). Adjacent ranges share their end points (-1, 4, 6, 10), so which row a boundary
        /// streak lands in depends on the table's lookup. Streaks below -10 fall outside every
        /// listed range.
        /// </summary>
        public static readonly Dictionary<Difficulty, LeaderboardPerformance> PERFORMANCE = new Dictionary<Difficulty, LeaderboardPerformance>()
        {
            {
                Difficulty.Easy,
                new LeaderboardPerformance()
                {
                    new LeaderboardScorePerformance() { _RangeFrom = -10,   _RangeTo = -1,              _Performances = new List<float>() { 0.7f } },
                    new LeaderboardScorePerformance() { _RangeFrom = -1,    _RangeTo = 4,               _Performances = new List<float>() { 0.5f } },
                    new LeaderboardScorePerformance() { _RangeFrom = 4,     _RangeTo = 6,               _Performances = new List<float>() { 0.4f } },
                    new LeaderboardScorePerformance() { _RangeFrom = 6,     _RangeTo = 10,              _Performances = new List<float>() { 0.3f } },
                    new LeaderboardScorePerformance() { _RangeFrom = 10,    _RangeTo = int.MaxValue,    _Performances = new List<float>() { 0.25f } }
                }
            },
            {
                Difficulty.Medium,
                new LeaderboardPerformance()
                {
                    new LeaderboardScorePerformance() { _RangeFrom = -10,   _RangeTo = -1,              _Performances = new List<float>() { 0.5f } },
                    new LeaderboardScorePerformance() { _RangeFrom = -1,    _RangeTo = 4,               _Performances = new List<float>() { 0.45f } },
                    new LeaderboardScorePerformance() { _RangeFrom = 4,     _RangeTo = 6,               _Performances = new List<float>() { 0.35f } },
                    new LeaderboardScorePerformance() { _RangeFrom = 6,     _RangeTo = 10,              _Performances = new List<float>() { 0.3f } },
                    new LeaderboardScorePerformance() { _RangeFrom = 10,    _RangeTo = int.MaxValue,    _Performances = new List<float>() { 0.2f } }
                }
            },
            {
                Difficulty.Hard,
                new LeaderboardPerformance()
                {
                    new LeaderboardScorePerformance() { _RangeFrom = -10,   _RangeTo = -1,              _Performances = new List<float>() { 0.35f } },
                    new LeaderboardScorePerformance() { _RangeFrom = -1,    _RangeTo = 4,               _Performances = new List<float>() { 0.2f } },
                    new LeaderboardScorePerformance() { _RangeFrom = 4,     _RangeTo = 6,               _Performances = new List<float>() { 0.14f } },
                    new LeaderboardScorePerformance() { _RangeFrom = 6,     _RangeTo = 10,              _Performances = new List<float>() { 0.1f } },
                    new LeaderboardScorePerformance() { _RangeFrom = 10,    _RangeTo = int.MaxValue,    _Performances = new List<float>() { 0.05f } }
                }
            }
        };

        public static float GetPerfromance(Difficulty dificulty, int winStreak)
        {
            // Only Easy, Medium and Hard are keys, so any other Difficulty makes the dictionary
            // indexer throw KeyNotFoundException before the streak is looked at.
            return PERFORMANCE[dificulty].GetPerformance(winStreak);
        }
    }
}
