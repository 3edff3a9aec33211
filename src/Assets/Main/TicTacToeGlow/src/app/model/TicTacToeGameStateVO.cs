/*
 * Serializable tic-tac-toe state: the level being played, the campaign type, tutorial triggers,
 * unlocked and owned boosts, and mission stats. Its collections are created at declaration, so
 * they are never null on a new instance.
 */
using Assets.Main.Common.src.GameModels;
using Assets.Main.TicTacToeGlow.src.app.screens.screen;
using Assets.Main.TicTacToeGlow.src.app.ui;
using Assets.Main.TicTacToeGlow.src.game.def;
using System;
using System.Collections.Generic;

namespace Assets.Main.TicTacToeGlow.src.app.model
{
    [Serializable]
    public class TicTacToeGameStateVO
    {
        public TicTacToeGameLevelSetup _PlayLevel;
        public CampaignType _CampaingType;

        /// <summary>
        /// Both tutorial triggers default to true, so a fresh state shows the tutorials.
        /// </summary>
        public bool _TriggerOnBoardingTutorial = true;
        public bool _TriggerMultiplayerTurotial = true;
        public HashSet<ui.Boosts.BoostType> _BoostTypesUnlocked = new HashSet<ui.Boosts.BoostType>();
        /// <summary>
        /// A new state starts with 3 boost videos available.
        /// </summary>
        public int _BoostVideosRemaining = 3;
        public Dictionary<ui.Boosts.BoostType, int> _Boosts = new Dictionary<ui.Boosts.BoostType, int>();
        public List<Mission> _MissionStats = new List<Mission>();
    }
}
