/*
 * Loads the player's saved state from SimpleLocalStorage when the component wakes, fills it in
 * against the level, mission, achievement and boost definitions in GameSettings, and writes it
 * back under the same keys. Awake publishes the object through the static Instance and calls Init.
 * Init runs LoadData first, then CheckStatistics, and only then LoadLevels, LoadAchievements and
 * LoadBoosts, because the last two read _Statistics collections that must exist by then.
 * GameStateVO is stored whole under "GameState" and again piece by piece under "GameState_*" keys,
 * and on load each separate piece that is present replaces the copy inside the whole.
 * ProcessLevelResult records campaign results and saves, and other code such as SessionLog reaches
 * the state through Instance.
 */
using CheckUpdateVO = Nordedor.Framework.UnityComponents.Goals.CheckUpdateVO;
using CrossPromoVO = Nordedor.Framework.UnityComponents.Goals.CrossPromoVO;
using System;
using Assets.Main.GlowChess.src.game.Models;
using Assets.Main.TicTacToeGlow.src.app.screens.screen.LeaderboardScreen.Achievments;
using Assets.Main.TicTacToeGlow.src.app.ui.Boosts;
using Assets.Main.TicTacToeGlow.src.game.ai;
using Assets.Main.TicTacToeGlow.src.game.def;
using I2.Loc;
using Nordedor.Framework.UnityComponents.Goals;
using Nordedor.Framework.UnityComponents.Utils;
using Assets.Main.EditorAtributes;
using Nordedor.Framework.Utils.TimeManazment;
using UnityEngine;
using System.Collections.Generic;
using Assets.Main.Common.src;
using Assets.Main.Common.src.GameModels;
using Assets.Main.Common.src.GameModels.Enums;
using Assets.Main.src.app.storage;
using Assets.Main.TicTacToeGlow.src.game.leaderboard;
using Assets.Main.TicTacToeGlow.src.app.screens.screen.LeaderboardScreen;
using System.Linq;




namespace Assets.Main.TicTacToeGlow.src.app.model
{
    /// <summary>
    /// Instance stays null until some GameModel's Awake has run, so callers like SessionLog depend
    /// on this component already being in the scene.
    /// </summary>
    public class GameModel : UnityEngine.MonoBehaviour
    , IInspectable
    {
        //🗿Fields ==============

        //▶public ==============
        public static GameModel Instance;

        //▶protected ==============
        //▶private ==============
        //▶▶ Serializable Difinition ==============
        //▶▶ Status ==============
        public GameStateVO _GameState = new GameStateVO();
        /// <summary>
        /// Loaded from "TimeManagerId" in LoadData and written only by SaveTimeManazer.
        /// </summary>
        public TimeManagerVO _TimeManagerState = new TimeManagerVO();
        /// <summary>
        /// Written by SaveCheckUpdate under "CheckUpdateId", but LoadData does not read it, so each
        /// launch starts with a new CheckUpdateVO.
        /// </summary>
        public CheckUpdateVO _CheckUpdateState = new CheckUpdateVO();
        /// <summary>
        /// Loaded from "CrossPromoId" and written only by SaveCrossPromo, not by Save.
        /// </summary>
        public CrossPromoVO _CrossPromoState = new CrossPromoVO();

        // fields:SessionLog
        public SessionLog _SessionLog = new SessionLog();
        /// <summary>
        /// May stay null after loading. SaveLeaderboard checks this field rather than the property
        /// so that saving does not create a leaderboard.
        /// </summary>
        private LeaderboardVO m_Leaderboard;

        //🗿Properties ==============

        //▶public ==============
        //▶protected ==============
        //▶private ==============

        public LeaderboardVO _LeaderboardState
        {
            // The first read with no stored leaderboard builds one from the current name, id and
            // Experience.
            get { return m_Leaderboard ?? (m_Leaderboard = NewLeaderboard()); }
            set { m_Leaderboard = value; }
        }

        //🗿Methods ==============

        //▶public ==============
        //▶protected ==============
        //▶private ==============

        private void Awake()
        {
            // If a second GameModel wakes, it replaces the earlier one here.
            GameModel.Instance = this;
            this.Init();
        }

        //▶public ==============

        public void Init()
        {
            // Everything below repairs the loaded state, so it must come after LoadData.
            LoadData();

            // The default name comes from the localization term "PLAYER".
            if (string.IsNullOrEmpty(_GameState._PlayerName))
            {
                _GameState._PlayerName = ScriptLocalization.Get("PLAYER");
            }

            // The super-lines promo flag is cleared on every launch, whatever was saved.
            _GameState._SuperLinesGameState._ShowPromo = false;

            // An index above the unlocked count falls back to 0. With 1 icon unlocked, index 2
            // becomes 0, while index 1 is kept because the test is strictly greater.
            if (_GameState._PlayerIcon > _GameState._PlayerIconsUnlocked)
            {
                _GameState._PlayerIcon = 0;
            }

            // Creates _Statistics and its collections if missing. LoadAchievements and LoadBoosts
            // below would fail on a null _Statistics.
            this.CheckStatistics();

            // Only newly added level stats trigger a save here. Achievements and boost entries
            // added below stay in memory until the next Save.
            bool changesOnLevels = this.LoadLevels();
            this.LoadAchievements();
            this.LoadBoosts();
            if (changesOnLevels)
            {
                this.Save();
            }
        }

        /// <summary>
        /// Each storage group has its own try, so one unreadable entry does not stop the others
        /// from loading.
        /// </summary>
        private void LoadData()
        {
            try
            {
                // The whole GameState is read first, and the separate keys below then override its
                // parts.
                _GameState = SimpleLocalStorage.Get<GameStateVO>("GameState") ?? new GameStateVO();
                // A 0 from the separate score key counts as absent, so the Experience stored
                // inside "GameState" is kept.
                _GameState.Experience = SimpleLocalStorage.GetOrNull<int>("GameState_Score") != 0 ? SimpleLocalStorage.Get<int>("GameState_Score") : _GameState.Experience;
                // Each separate key that is missing falls back to the value already inside the
                // loaded GameState.
                _GameState._GlowChessState = SimpleLocalStorage.GetOrNull<GlowChessGameStateVO>("GameState_GlowChessState") ?? _GameState._GlowChessState;
                _GameState._TicTacToeGameState = SimpleLocalStorage.GetOrNull<TicTacToeGameStateVO>("GameState_TicTacToeState") ?? _GameState._TicTacToeGameState;
                _GameState._BubbleShooterGameState = SimpleLocalStorage.GetOrNull<BubbleShhoterGameStateVO>("GameState_BubbleShoterState") ?? _GameState._BubbleShooterGameState;
                _GameState.LevelStats = SimpleLocalStorage.GetOrNull<List<LevelStatsVO>>("GameState_LevelStats") ?? _GameState.LevelStats;
                _GameState.ProductOwnedIdList = SimpleLocalStorage.GetOrNull<List<string>>("GameState_ProductOwnedIdList") ?? _GameState.ProductOwnedIdList;
                _GameState._Statistics = SimpleLocalStorage.GetOrNull<StatisticsVO>("GameState_Statistics") ?? _GameState._Statistics;
                _GameState._UniqueEvents = SimpleLocalStorage.GetOrNull<List<string>>("GameState_UniqueEvents") ?? _GameState._UniqueEvents;
                _GameState._TicTacToeGameState._Boosts = SimpleLocalStorage.GetOrNull<Dictionary<BoostType, int>>("GameState_BoostsOwnedList") ?? _GameState._TicTacToeGameState._Boosts;
                _GameState.Configuration = SimpleLocalStorage.GetOrNull<ConfigurationStateVO>("GameState_Configuration") ?? _GameState.Configuration;
            }
            catch (Exception e)
            {
                // On any failure the state is rebuilt from a fresh GameStateVO and only the
                // separate keys. Fields kept only in "GameState", such as the player name and
                // sound flags, go back to their defaults.
                Log.Debug("" + e.StackTrace);
                _GameState = new GameStateVO();
                _GameState.Experience = SimpleLocalStorage.GetOrNull<int>("GameState_Score");
                _GameState._GlowChessState = SimpleLocalStorage.GetOrNull<GlowChessGameStateVO>("GameState_GlowChessState") ?? new GlowChessGameStateVO();
                _GameState._TicTacToeGameState = SimpleLocalStorage.GetOrNull<TicTacToeGameStateVO>("GameState_TicTacToeState") ?? new TicTacToeGameStateVO();
                _GameState._SuperLinesGameState = SimpleLocalStorage.GetOrNull<SuperLinesGameStateVO>("GameState_SuperLinesState") ?? new SuperLinesGameStateVO();
                _GameState._BubbleShooterGameState = SimpleLocalStorage.GetOrNull<BubbleShhoterGameStateVO>("GameState_BubbleShoterState") ?? new BubbleShhoterGameStateVO();
                _GameState.LevelStats = SimpleLocalStorage.GetOrNull<List<LevelStatsVO>>("GameState_LevelStats") ?? new List<LevelStatsVO>();
                _GameState.ProductOwnedIdList = SimpleLocalStorage.GetOrNull<List<string>>("GameState_ProductOwnedIdList") ?? new List<string>();
                _GameState._Statistics = SimpleLocalStorage.GetOrNull<StatisticsVO>("GameState_Statistics") ?? new StatisticsVO();
                _GameState._UniqueEvents = SimpleLocalStorage.GetOrNull<List<string>>("GameState_UniqueEvents") ?? new List<string>();
                _GameState._TicTacToeGameState._Boosts = SimpleLocalStorage.GetOrNull<Dictionary<BoostType, int>>("GameState_BoostsOwnedList") ?? new Dictionary<BoostType, int>();
                _GameState.Configuration = SimpleLocalStorage.GetOrNull<ConfigurationStateVO>("GameState_Configuration") ?? new ConfigurationStateVO();
            }
            try
            {
                // The leaderboard is stored under its own key and is not part of Save.
                m_Leaderboard = SimpleLocalStorage.GetOrNull<LeaderboardVO>("LeaderboardStore");
                if (m_Leaderboard != null)
                {
                    // Puts the _Player object into its own slot in _Players, so both refer to one
                    // object. IndexOf matches by the element type's Equals, and an index of -1
                    // makes the indexer throw, which lands in the catch below.
                    m_Leaderboard._Players[m_Leaderboard._Players.IndexOf(m_Leaderboard._Player)] = m_Leaderboard._Player;
                }
                // With no score from either GameState key, Experience is restored from the
                // leaderboard player's score.
                if (m_Leaderboard != null && _GameState.Experience == 0)
                {
                    _GameState.Experience = m_Leaderboard._Player._Score;
                }
            }
            catch (Exception)
            {
                // A replacement is built only when the leaderboard is active. Otherwise
                // m_Leaderboard keeps whatever was assigned before the exception, possibly the
                // loaded object.
                if (_GameState._LeaderboardActive)
                {
                    m_Leaderboard = NewLeaderboard();
                }
            }

            try
            {
                // A missing or unreadable entry yields a new TimeManagerVO.
                _TimeManagerState = SimpleLocalStorage.Get<TimeManagerVO>("TimeManagerId") ?? new TimeManagerVO();
            }
            catch (Exception)
            {
                _TimeManagerState = new TimeManagerVO();
                // TimeManagerVO Not Exists
            }

            try
            {
                // Same fallback for the cross-promo state.
                _CrossPromoState = SimpleLocalStorage.Get<CrossPromoVO>("CrossPromoId") ?? new CrossPromoVO();
            }
            catch (Exception)
            {
                _CrossPromoState = new CrossPromoVO();
            }
        }

        /// <summary>
        /// A newly created StatisticsVO is not checked further, so its own initializers decide its
        /// collections. For an existing one, only these three collections are filled in.
        /// </summary>
        public void CheckStatistics()
        {
            if (_GameState._Statistics == null)
            {
                _GameState._Statistics = new StatisticsVO();
            }
            else
            {
                if (_GameState._Statistics._Achievments == null)
                    _GameState._Statistics._Achievments = new List<Achievement>();
                if (_GameState._Statistics._SingleplayerDifficultyRecord == null)
                    _GameState._Statistics._SingleplayerDifficultyRecord = new Dictionary<Difficulty, WinRecordCollection>();
                if (_GameState._Statistics._MultiplayerDifficultyRecord == null)
                    _GameState._Statistics._MultiplayerDifficultyRecord = new Dictionary<Difficulty, WinRecordCollection>();
            }
        }

        /// <summary>
        /// Matched by Id, so stored achievements keep their progress and only new definitions are
        /// added. Stored entries with no definition are not removed.
        /// </summary>
        private void LoadAchievements()
        {
            foreach (var ach in GameSettings._AchievmentDefs)
            {
				if (!_GameState._Statistics._Achievments.Any( x => x.Id == ach.Id))
					_GameState._Statistics._Achievments.Add(ach);
            }
        }

        private void LoadBoosts()
        {
            // Gives every BoostType an owned count, adding 0 for types that are missing and
            // keeping existing counts.
            foreach (object value in Enum.GetValues(typeof(BoostType)))
            {
                if (!_GameState._TicTacToeGameState._Boosts.ContainsKey((BoostType)value))
                {
                    _GameState._TicTacToeGameState._Boosts.Add((BoostType)value, 0);
                }
            }

            // Same fill for the lifetime use counters, so the dictionaries can be indexed by any
            // BoostType without a key check.
            foreach (object value in Enum.GetValues(typeof (BoostType)))
            {
                if (_GameState._Statistics._BoostUses.ContainsKey((BoostType) value))
                {
                    continue;
                }
                _GameState._Statistics._BoostUses.Add((BoostType) value, 0);
            }

            // Five boost videos are available again on every launch, whatever remained before.
            _GameState._TicTacToeGameState._BoostVideosRemaining = 5;
        }

        /// <summary>
        /// Resources.Load takes the path without extension, hence the file name is stripped.
        /// Returns true only when new LevelStatsVO entries were added.
        /// </summary>
        private bool LoadLevels()
        {
            var changes = false;
            // The level database decides which LevelStats entries exist.
            List<LevelDefVO> levels = GameSettings.LoadLevels(Resources.Load<TextAsset>(System.IO.Path.GetFileNameWithoutExtension(GameConstants.LEVEL_DATABASE_FILE)));

            foreach (var levelDef in levels)
            {
                var levelStatsVO = _GameState.LevelStats.Find(x => x._LevelId == levelDef._LevelId);
                if (levelStatsVO == null)
                {
                    levelStatsVO = new LevelStatsVO(levelDef._LevelId);
                    _GameState.LevelStats.Add(levelStatsVO);
                    changes = true;

                    // Only a newly created entry for the first level in the database is unlocked.
                    // A stored first level that is locked stays locked.
                    if (levelDef._LevelId == levels[0]._LevelId)
                    {
                        levelStatsVO._Completed = false;
                        levelStatsVO._Locked = false;
                    }
                }
            }

            // Drops stats whose level id is no longer in the database. This does not set changes,
            // so a removal alone is not saved by Init.
            _GameState.LevelStats.RemoveAll((x) => levels.All((y) => y._LevelId != x._LevelId));
            
            //Load Mission Stats
            _GameState._TicTacToeGameState._MissionStats = LoadLevelsStats(GameSettings._TicTacToeMissionLevels, _GameState._TicTacToeGameState._MissionStats);
            //Set playlevel to null
            _GameState._TicTacToeGameState._PlayLevel = null;

            //Load chess mission stats

            _GameState._GlowChessState._MissionStats = LoadLevelsStats(GameSettings._ChessLevelMissionDefinitions, _GameState._GlowChessState._MissionStats);


            // True only when at least one level's stats were newly created.
            return changes;
        }

        /// <summary>
        /// Merges mission and level definitions into missionStats in place and returns the same
        /// list. Missions are matched by _ID and levels by id. Existing entries keep their lock and
        /// completion state, and entries with no definition are not removed.
        /// </summary>
        private List<Mission> LoadLevelsStats<T>(Dictionary<Mission, List<T>> levelDefinitions, List<Mission> missionStats) where T : LevelDefBaseVo
        {
            foreach (var missionDef in levelDefinitions.Keys)
            {
                // A new mission copies its id, lock state and title from the definition and starts
                // with no levels.
                var mission = missionStats.Any(x=> x._ID == missionDef._ID) 
                    ? missionStats.First(x => x._ID == missionDef._ID) 
                    : new Mission() {_ID = missionDef._ID, _IsLocked = missionDef._IsLocked,_Levels = new List<Level>(), _MissionTitle = missionDef._MissionTitle};

                // A mission found by _ID is already in the list, so only a new one is added.
                if(!missionStats.Contains(mission))
                    missionStats.Add(mission);

                foreach (var level in levelDefinitions[missionDef])
                {
                    if (mission._Levels.Any(x => x.ID == level._LevelId))
                        continue;

                    // A new level is unlocked only when it is level 1 of an unlocked mission. For
                    // an unlocked mission with levels 1, 2 and 3, only 1 starts unlocked; in a
                    // locked mission all three start locked.
                    var newLevel = new Level {ID = level._LevelId, _IsLocked = !(!missionDef._IsLocked && level._LevelId == 1)};
                    mission._Levels.Add(newLevel);
                }
            }

            return missionStats;
        }

        /// <summary>
        /// Counts from the stored mission stats, not from the definitions. With missions 1 (5
        /// levels) and 2 (7 levels), missionId 3 gives 12 and missionId 1 gives 0.
        /// </summary>
        public int GetLevelsCountBeforeMission(int missionId)
        {
            return _GameState._TicTacToeGameState._MissionStats
                    .Where(x => x._ID < missionId)
                    .Sum(x => x._Levels.Count);
        }

        /// <summary>
        /// Counts the result of a campaign game of the level played in its stats (LevelStatsVO, by the level's number
        /// over the campaign) and saves. A win, or a draw on a level where a draw counts as one, counts toward the
        /// wins the level requires; the one that reaches them while the map's level is not completed (again after a
        /// clear of progress) completes it, with 3 stars less the games lost or drawn on it before (at least 1), and
        /// unlocks the next level, at a mission's end the next mission.
        /// </summary>
        public LevelStatsVO ProcessLevelResult(TicTacToeGameLevelSetup playLevel, GameResult result)
        {
            // levelNumber keys LevelStats across the whole campaign, while the mission's own level
            // is looked up below by the definition's _LevelId.
            int levelNumber = playLevel.GetLevelNumber();
            var definition = GameSettings.GetLevelDefinition(levelNumber);
            var stats = _GameState.LevelStats.Find(x => x._LevelId == levelNumber);

            // Whether this result can complete the level at all.
            bool counts = result == GameResult.Win
                          || result == GameResult.Draw && definition._DrawWinGame;
            // Every result is tallied, including ones that do not count.
            if (result == GameResult.Lose)
                stats._Lose++;
            else if (result == GameResult.Draw)
                stats._Draw++;
            else if (result == GameResult.Win)
                stats._Wins++;

            // With _DrawWinGame, draws add to wins. For example, 1 win, 1 draw and _WinsRequired 2
            // gives 2, which meets the requirement.
            int wins = definition._DrawWinGame ? stats._Wins + stats._Draw : stats._Wins;
            var missions = _GameState._TicTacToeGameState._MissionStats;
            var level = missions.GetLevelStats(playLevel._Mission, playLevel._LevelDefinition._LevelId);
            // Checks the mission level's _Completed and not stats._Completed. After ClearProgress
            // resets the missions, the level can complete again even though its LevelStats totals
            // remain.
            if (counts && !level._Completed && wins >= definition._WinsRequired)
            {
                stats._Completed = true;
                level._Completed = true;
                // Without _DrawWinGame, 1 earlier loss and 1 draw give 3 - 1 - 1 = 1 star. With 3
                // losses the result would be 0, which is raised to 1.
                level._Stars = Math.Max(1, 3 - stats._Lose - (definition._DrawWinGame ? 0 : stats._Draw));

                // Tries the next level in the same mission first. At a mission's end it moves to
                // level 1 of the mission whose _ID is one higher.
                var next = missions.GetLevelStats(playLevel._Mission, level.ID + 1);
                if (next == null)
                {
                    var nextMission = missions.FirstOrDefault(x => x._ID == playLevel._Mission + 1);
                    if (nextMission != null)
                    {
                        // The next mission is unlocked even if the unlock below does not happen.
                        nextMission._IsLocked = false;
                        next = nextMission._Levels.FirstOrDefault(x => x.ID == 1);
                    }
                }

                var nextStats = _GameState.LevelStats.Find(x => x._LevelId == levelNumber + 1);
                // A level is unlocked only when both its mission entry and its campaign stats
                // exist, so the two lock flags stay in step.
                if (next != null && nextStats != null)
                {
                    next._IsLocked = false;
                    nextStats._Locked = false;
                }
            }

            // Saves after every result, including ones that change only the tallies.
            Save();
            return stats;
        }

        /// <summary>
        /// Rank is 50 with no experience and 51 otherwise. Experience 0 gives 50, and 120 gives 51.
        /// </summary>
        private LeaderboardVO NewLeaderboard()
        {
            PlayerScoreVO player = new PlayerScoreVO
            {
                _Id = _GameState.UserId,
                _Username = _GameState._PlayerName,
                _Score = _GameState.Experience,
                _Rank = _GameState.Experience <= 0 ? 50 : 51
            };
            return new LeaderboardVO(player, 50);
        }

        /// <summary>
        /// Resets only the tic-tac-toe missions to their definition defaults. LevelStats, the chess
        /// missions and saved storage are left as they are until the next Save.
        /// </summary>
        public void ClearProgress()
        {
            _GameState._TicTacToeGameState._MissionStats  = new List<Mission>();
            _GameState._TicTacToeGameState._MissionStats  = LoadLevelsStats(GameSettings._TicTacToeMissionLevels, _GameState._TicTacToeGameState._MissionStats);
            _GameState._TicTacToeGameState._PlayLevel = null;
        }

        //▶public ==============

        public void SaveTimeManazer()
        {
            // Kept apart from Save, so the time-manager state is written only when this is called.
            SimpleLocalStorage.Set("TimeManagerId", this._TimeManagerState);
        }

        public void Save()
        {
            // Every part is written twice: inside "GameState" and under its own key, matching the
            // override order in LoadData.
            SimpleLocalStorage.Set("GameState", _GameState);
            // Read back in LoadData, where a stored 0 is treated as absent.
            SimpleLocalStorage.Set("GameState_Score", _GameState.Experience);
            SimpleLocalStorage.Set("GameState_GlowChessState", _GameState._GlowChessState);
            SimpleLocalStorage.Set("GameState_TicTacToeState", _GameState._TicTacToeGameState);
            SimpleLocalStorage.Set("GameState_SuperLinesState", _GameState._SuperLinesGameState);
            SimpleLocalStorage.Set("GameState_LevelStats", _GameState.LevelStats);
            SimpleLocalStorage.Set("GameState_ProductOwnedIdList", _GameState.ProductOwnedIdList);
            SimpleLocalStorage.Set("GameState_Statistics", _GameState._Statistics);
            SimpleLocalStorage.Set("GameState_UniqueEvents", _GameState._UniqueEvents);
            SimpleLocalStorage.Set("GameState_BoostsOwnedList", _GameState._TicTacToeGameState._Boosts);
            SimpleLocalStorage.Set("GameState_Configuration", _GameState.Configuration);
            SimpleLocalStorage.Set("GameState_BubbleShoterState", _GameState._BubbleShooterGameState);
        }

        public void SaveCheckUpdate()
        {
            SimpleLocalStorage.Set("CheckUpdateId", _CheckUpdateState);
        }

        public void SaveCrossPromo()
        {
            SimpleLocalStorage.Set("CrossPromoId", _CrossPromoState);
        }

        public void SaveLeaderboard()
        {
            // Checks the field directly, because reading _LeaderboardState would create a
            // leaderboard just to save it.
            if (m_Leaderboard != null)
            {
                SimpleLocalStorage.Set("LeaderboardStore", _LeaderboardState);
            }
            else
            {
                // With no leaderboard, an empty string is written under the key instead.
                SimpleLocalStorage.Set("LeaderboardStore", String.Empty);
            }
        }

        /// <summary>
        /// Clear all data on playerprefs device
        /// </summary>
        [ShowAsButton("Clear Profile")]
        public void ClearProfile()
        {
            // DeleteAll removes every PlayerPrefs key, not only the ones named here. The in-memory
            // state of this object is unchanged, so a later Save writes it again.
            PlayerPrefs.DeleteAll();
            PlayerPrefs.Save();
        }
    }
}
