/*
 * Serializable data objects that make up the player's persisted profile: name, settings flags,
 * last chosen options, per-game sub-states, owned products and campaign level stats. Field
 * initializers supply the values for a brand-new profile, and GameModel loads, repairs and saves
 * these objects.
 */
using System;
using Assets.Main.GlowChess.src.game.Models;
using UnityEngine;
using System.Collections.Generic;
using Nordedor.Framework.UnityComponents.Goals;
using UnityEngine.UI;
using Assets.External_Assets.Utils;
using Assets.Main.Common.src.GameModels;


namespace Assets.Main.TicTacToeGlow.src.app.model
{
    /// <summary>
    /// Persisted whole by GameModel under "GameState", with several parts also stored under their
    /// own keys.
    /// </summary>
    [Serializable]
    public class GameStateVO
    {
        //Session Memory Store
        public string _PlayerName;
        public int _CurrentGameId = 0;
        public int SessionCounter = 0;
        public int UserGrop = 0;

        //Session Memory Store

        //🗿Properties ==============
        public bool _IsUndoActive;

        //▶public ==============
        //▶protected ==============
        //▶private ==============
        //▶▶ Serializable Difinition ==============

        //▶▶ Internal ==============


        //📦Data ==============
        //▶public ==============

        public string UserId = System.Guid.NewGuid().ToString();
        /// <summary>
        /// Last chosen option indexes, with these defaults for a new profile.
        /// </summary>
        public int _LastMultiplayerGridIndex = 2;
        public int _LastMultiplayerSymbolsToWinIndex = 1;

        public int _LastCustomSingleplayerGridIndex = 3;
        public int _LastCustomSingleplayerSymbolsToWinIndex = 1;
        public int _LastCustomSingleplayerDificultyIndex = 1;

        public bool _GoogleLoged = false;

        /// <summary>
        /// Experience is also saved separately as "GameState_Score", and GameModel may restore it
        /// from the leaderboard score.
        /// </summary>
        public int Experience = 0, Level = 0;

        public bool _LeaderboardActive;
        public bool _TriggerLeaderboardOnBoarding = false;
        public int _PlayerIcon;
        /// <summary>
        /// GameModel resets _PlayerIcon to 0 when it is above this count.
        /// </summary>
        public int _PlayerIconsUnlocked = 1;
        /// <summary>
        /// Starts null. GameModel.CheckStatistics creates it when the profile loads.
        /// </summary>
        public StatisticsVO _Statistics = null;

        public int RateUsDialogShowCount;
        public int RateUsDialogRated;
        public bool IsSoundEnabled = true;
        public bool IsMusicEnabled = true;
        public bool IsNotificationsEnabled = true;

		public GlowChessGameStateVO _GlowChessState = new GlowChessGameStateVO();
		public TicTacToeGameStateVO _TicTacToeGameState = new TicTacToeGameStateVO();
        public SuperLinesGameStateVO _SuperLinesGameState = new SuperLinesGameStateVO();
        public BubbleShhoterGameStateVO _BubbleShooterGameState = new BubbleShhoterGameStateVO();
        public HexPuzzleGameStateVO _HexPuzzleGameState = new HexPuzzleGameStateVO();
        public TetrisGameStateVO _TetrisGameState = new TetrisGameStateVO();

        public DailyBonusStateVO _DailyBonusState = new DailyBonusStateVO();

        public ConfigurationStateVO Configuration = new ConfigurationStateVO();
        
        public List<string> ProductOwnedIdList = new List<string>();
        public List<LevelStatsVO> LevelStats = new List<LevelStatsVO>();
        public List<String> _UniqueEvents = new List<String>();

        // Owned products are kept as MainContext.GetStringSha256Hash of the product id.
        public bool ProductPurchased(string productId)
        {
            // Hashing the id here keeps lookups consistent with how entries are stored.
            return ProductOwnedIdList.Contains(MainContext.GetStringSha256Hash(productId));
        }

        /// <summary>
        /// Both helpers check a fixed product id through ProductPurchased.
        /// </summary>
        public bool RemoveAdsPurchased()
        {
            return ProductPurchased(Purchaser.kProductIDRemoveAds);
        }

        public bool UnlimmitedUndoPurchased()
        {
            return ProductPurchased(Purchaser.kProductIDUnlimitedUndo);
        }
    }

    [Serializable]
    public class HexPuzzleGameStateVO
    {
        public int _HexaPuzzleLevelCount = 240;
    }

    /// <summary>
    /// Result tallies for one campaign level, keyed by the campaign-wide level number. GameModel
    /// completes and unlocks levels through these fields.
    /// </summary>
    [Serializable]
    public class LevelStatsVO
    {
        //▶public ==============
        public int _LevelId;
        public int _Lose;
        public int _Draw;
        public int _Wins;

        public bool _Completed;
        /// <summary>
        /// Every level starts locked. GameModel unlocks the first database level and later ones as
        /// levels are completed.
        /// </summary>
        public bool _Locked = true;

        //▶protected ==============
        //▶private ==============
        //▶▶ Serializable Difinition ==============

        //▶▶ Internal ==============


        //🗿Constructors ==============

        //▶public ==============

        public LevelStatsVO(int levelId)
        {
            _LevelId = levelId;
        }

        //▶protected ==============
        //▶private ==============

        //▶▶ Serializable Difinition ==============

        //▶▶ Internal ==============

        //▶Clinit ==============

        //🗿Methods ==============

        //▶public ==============
        //▶protected ==============
        //▶private ==============
    }
}
