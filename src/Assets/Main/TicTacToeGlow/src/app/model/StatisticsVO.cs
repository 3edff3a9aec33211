/*
 * A serializable bag of player statistics kept inside the game state. StatisticsHelper fills the
 * two difficulty dictionaries and _WinStatistics, while the other counters are plain ints. Every
 * collection is created at declaration, so a fresh instance never holds null collections.
 */
using Assets.Main.TicTacToeGlow.src.app.screens.screen.LeaderboardScreen;
using Assets.Main.TicTacToeGlow.src.app.screens.screen.LeaderboardScreen.Achievments;
using Assets.Main.TicTacToeGlow.src.app.ui;
using Assets.Main.TicTacToeGlow.src.app.ui.Boosts;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Assets.Main.TicTacToeGlow.src.app.model
{
    [Serializable]
    public class StatisticsVO
    {
        //PLAYER STATISTICS
        public int _CustomSingleplayerWins;
        public int _CampainSinglePlayerWins;
        public int _PlayerWinStreak;
        public int _MultiplayerWins;
        public int _DrawLinesLevelWins;
        public int _BubbleShhoterLevelWins;
        public int _HexPuzzelLevelWins;
        public int _GlowChessWins;
        public int _TetrisWins;

        //STATS CALCULATED
        public Dictionary<Assets.Main.TicTacToeGlow.src.game.ai.Difficulty, WinRecordCollection> _SingleplayerDifficultyRecord = 
            new Dictionary<game.ai.Difficulty, WinRecordCollection>();

        /// <summary>
        /// These dictionaries are keyed by AI difficulty. Each WinRecordCollection holds one
        /// WinRecord per board and symbols-to-win pair.
        /// </summary>
        public Dictionary<Assets.Main.TicTacToeGlow.src.game.ai.Difficulty, WinRecordCollection> _MultiplayerDifficultyRecord =
            new Dictionary<game.ai.Difficulty, WinRecordCollection>();

        /// <summary>
        /// Holds one entry per board X and symbols-to-win pair, kept up to date by
        /// SaveLevelStatictics.
        /// </summary>
        public List<WinStatistics> _WinStatistics = new List<WinStatistics>();

        public List<Achievement> _Achievments = new List<Achievement>();

        public int _UndoCounter;
        public int _BoardMoves;

        public Dictionary<Assets.Main.TicTacToeGlow.src.app.ui.Boosts.BoostType, int> _BoostUses =
            new Dictionary<Assets.Main.TicTacToeGlow.src.app.ui.Boosts.BoostType, int>();


        /// <summary>
        /// This is the sum of custom and campaign wins, and XmlIgnore keeps it out of XML output.
        /// </summary>
        [XmlIgnore]
        public int _SinglplayerWins
        {
            get
            {
                return _CustomSingleplayerWins + _CampainSinglePlayerWins;
            }
        }
    }
}
