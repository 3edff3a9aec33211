/*
 * Holds the static game configuration shared across the game: dropdown tables for custom boards
 * and their rewards, the online lobby boards, game mods, the game list, languages, achievements,
 * boosts and the campaign. The campaign comes from an XML level database. LoadLevels has to run
 * first: it deserializes the XML into _LevelDefs, then LoadMissions groups those levels by mission
 * into _TicTacToeMissionLevels_new and the difficulty table, which the lookup, range and dump
 * methods then read. Level ids in the mission tables restart at 1 in each mission, while
 * _LevelDefs keeps the database ids, so the overloads below take different numberings.
 */
using System.Collections.Generic;
using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Assets.Main.Common.src.GameModels;
using Assets.Main.GlowChess.src.game.Models;
using Assets.Main.TicTacToeGlow.src.app;
using Assets.Main.TicTacToeGlow.src.app.screens.screen.LeaderboardScreen.Achievments;
using Assets.Main.TicTacToeGlow.src.app.ui.Boosts;
using Assets.Main.TicTacToeGlow.src.game.ai;
using Assets.Main.TicTacToeGlow.src.game.mechanics;
using Assets.Main.TicTacToeGlow.src.game.mechanics.conditions;
using Assets.Main.TicTacToeGlow.src.game.mechanics.mods;
using Nordedor.Framework.Utils.Extensions;
using Nordedor.Framework.Utils.Helpers;
using UnityEngine;

using prog.devtools.io;
using Nordedor.Framework.UnityComponents.Goals;
using Assets.NordeDor.Unity.Framework.Screen.engine;

namespace Assets.Main.TicTacToeGlow.src.game.def
{

    public partial class GameSettings
    {

        /// <summary>
        /// Chess levels per mission: each entry is a level number, a difficulty range and a figure
        /// type, and the three sandbox missions hold identical three-level lists whose ranges
        /// follow on from each other (0-10, 10-21, 21-32).
        /// </summary>
        public static Dictionary<Mission, List<ChessLevelDefinition>> _ChessLevelMissionDefinitions= new Dictionary<Mission, List<ChessLevelDefinition>>()
    {
      {
          Mission.SandBox,
          new List<ChessLevelDefinition>()
          {
                  //Level 1    
                  new ChessLevelDefinition(1, new DifficultyRange(0, 10), FigureType.Pawn),

                  //Level 2
                  new ChessLevelDefinition(2, new DifficultyRange(10, 21), FigureType.Knight),

                  //Level 3
                  new ChessLevelDefinition(3, new DifficultyRange(21, 32), FigureType.Rook),
          }
      },
      {
          Mission.SandBox1,
          new List<ChessLevelDefinition>()
          {
                  //Level 1    
                  new ChessLevelDefinition(1, new DifficultyRange(0, 10), FigureType.Pawn),

                  //Level 2
                  new ChessLevelDefinition(2, new DifficultyRange(10, 21), FigureType.Knight),

                  //Level 3
                  new ChessLevelDefinition(3, new DifficultyRange(21, 32), FigureType.Rook),
          }
      },
      {
          Mission.SandBox2,
          new List<ChessLevelDefinition>()
          {
                  //Level 1    
                  new ChessLevelDefinition(1, new DifficultyRange(0, 10), FigureType.Pawn),

                  //Level 2
                  new ChessLevelDefinition(2, new DifficultyRange(10, 21), FigureType.Knight),

                  //Level 3
                  new ChessLevelDefinition(3, new DifficultyRange(21, 32), FigureType.Rook),
          }
      },
    };



        /// <summary>
        /// Board sizes of the grid dropdowns (custom single player, pass and play, custom multiplayer), by item index.
        /// </summary>
        public static Vector2[] _GridDimesions = new Vector2[]
        {
            new Vector2(3, 3), new Vector2(4, 4), new Vector2(5, 5), new Vector2(6, 6),
            new Vector2(7, 7), new Vector2(8, 8), new Vector2(9, 9), new Vector2(10, 10)
        };

        /// <summary>
        /// Symbols in a row to win of the symbols dropdowns, by item index (ascending: DropdownHelper hides the
        /// items longer than the board).
        /// </summary>
        public static int[] _SymbolsToWin = new int[] { 3, 4, 5, 6, 7 };

        /// <summary>
        /// Win reward of a custom single player game: (grid + symbols) * difficulty, each by dropdown index.
        /// </summary>
        public static int[] _WinRewardForSymbolsToWin = new int[] { 10, 15, 25, 35, 50 };
        /// <summary>
        /// Eight entries, one per size in _GridDimesions. Worked example: a 5x5 board (index 2,
        /// 25), 4 in a row (index 1, 15) and difficulty index 2 (3) give (25 + 15) * 3 = 120.
        /// </summary>
        public static int[] _WinRewardForGridDimensions = new int[] { 10, 15, 25, 35, 50, 70, 100, 140 };
        /// <summary>
        /// Multipliers for the four difficulty dropdown items, applied to the sum of the grid and
        /// symbols rewards.
        /// </summary>
        public static int[] _WinRewardForDificulty = new int[] { 1, 2, 3, 5 };

        /// <summary>
        /// Boards of the online lobby: x, y and symbols to win (z 0 = any of _SymbolsToWin, 100 = any but the first).
        /// </summary>
        public static Vector3[] _MultiplayerGrids = new Vector3[]
        {
            new Vector3(3, 3, 3), new Vector3(4, 4, 3), new Vector3(5, 5, 4), new Vector3(6, 6, 4),
            new Vector3(7, 7, 5), new Vector3(8, 8, 100), new Vector3(9, 9, 0), new Vector3(10, 10, 0)
        };

        /// <summary>
        /// The game mods of the custom single player game mode dropdown (item index - 1), with the trigger
        /// conditions the inspector would hold; each GameMods component gets its own instances.
        /// </summary>
        public static List<GameMod> CreateGameMods()
        {
            // A fresh list and fresh condition objects are built on every call, so state kept by
            // one caller's mods or conditions cannot leak into another's.
            return new List<GameMod>()
            {
                new RandomBlockedTilesGameMode(new EveryXTurnsModCondition(4)) { name = "RandomBlockedTiles" },
                new RemoveFirstMoveGameMod(new AfterXMovesModCondtion(6), new EveryXTurnsModCondition(2)) { name = "RemoveFirstMove" },
                new StartBlockedAndRemovingGameMod(new IGameModCondition[]
                {
                    new OnStartXModCondition() { _StartRepeats = 2 },
                    new EveryXTurnsModCondition(3)
                }) { name = "StartBlockedAndRemoving" },
                new TurnGridClockwiseGameMod(new EveryXTurnsModCondition(4)) { name = "TurnGridClockwise" }
            };
        }

        /// <summary>
        /// Each game's _Id equals its position in the list; each entry names the Unity scene to
        /// load and the screen it opens on.
        /// </summary>
        public static List<GameDefinition> _AvaliableGames = new List<GameDefinition>()
    {
        new GameDefinition {_Id = 0, _Name = "Tic Tac Toe", _Scene = "MainScene", _BaseScreen = ScreenIds.MainMenuScreen, _UseScreenHolder = true},
        new GameDefinition {_Id = 1, _Name = "Glow Chess", _Scene = "GlowChess", _BaseScreen = ScreenIds.GlowChess.ChessMainMenuScreen, _UseScreenHolder = true}
    };

        /// <summary>
        /// Pairs of a display name and a language code, in the order they are listed.
        /// </summary>
        public static List<Language> _Languages = new List<Language>()
    {
        new Language("Deutch", "DE"),
        new Language("English", "EN"),
        new Language("Russian", "RU"),
        new Language("Arabian", "AR"),
        new Language("Japanes", "JA"),
        new Language("Korean", "KO"),
        new Language("French", "FR"),
        new Language("PortugueseLatin", "PT-PT"),
        new Language("PortugueseEU", "EU-PT"),
        new Language("ChineseTraditional", "ZH-CN")
    };

        private static Dictionary<Mission, List<LevelDefVO>> _TicTacToeMissionLevels1;

        public static Dictionary<int, Dictionary<int, DifficultyRange>> _TicTacToeMissionLevelsDiffculty;

        // The campaign, filled by LoadLevels from the level database: each mission's levels (numbered from 1 inside
        // the mission) and their difficulties, [mission][level].
        public static Dictionary<Mission,List<LevelDefVO>> _TicTacToeMissionLevels_new = new Dictionary<Mission,List<LevelDefVO>>();

        /// <summary>
        /// Mission id to (in-mission level number to difficulty), rebuilt together with
        /// _TicTacToeMissionLevels_new; it is keyed by the int id, so lookups need no Mission
        /// object.
        /// </summary>
        public static Dictionary<int, Dictionary<int, DifficultyRange>> _TicTacToeMissionLevelsDiffculty_new = new Dictionary<int, Dictionary<int, DifficultyRange>>();

        /// <summary>
        /// The deserialized levels in database order with their database _LevelId values; null
        /// until LoadLevels runs.
        /// </summary>
        public static List<LevelDefVO> _LevelDefs;

        /// <summary>
        /// For the league achievements, ValueToAchieve is 1 and the league is named only by
        /// MiddleCaption.
        /// </summary>
        public static List<Achievement> _AchievmentDefs = new List<Achievement>()
        {
            new Achievement {Id = 1, Category = Category.SinglePlayerWins, Title = "Achievements", MiddleCaption = "5", BottomCaption = "single player wins", ValueToAchieve = 5},
            new Achievement {Id = 2, Category = Category.SinglePlayerWins, Title = "Achievements", MiddleCaption = "25", BottomCaption = "single player wins", ValueToAchieve = 25},
            new Achievement {Id = 3, Category = Category.SinglePlayerWins, Title = "Achievements", MiddleCaption = "100", BottomCaption = "single player wins", ValueToAchieve = 100},
            new Achievement {Id = 4, Category = Category.MultiplayerWins, Title = "Achievements", MiddleCaption = "5", BottomCaption = "multiplayer wins", ValueToAchieve = 5},
            new Achievement {Id = 5, Category = Category.MultiplayerWins, Title = "Achievements", MiddleCaption = "25", BottomCaption = "multiplayer wins", ValueToAchieve = 25},
            new Achievement {Id = 6, Category = Category.WinStreak, Title = "Achievements", MiddleCaption = "3", BottomCaption = "wins in a row", ValueToAchieve = 3},
            new Achievement {Id = 7, Category = Category.WinStreak, Title = "Achievements", MiddleCaption = "10", BottomCaption = "wins in a row", ValueToAchieve = 10},
            new Achievement {Id = 8, Category = Category.Score, Title = "Achievements", MiddleCaption = "1000", BottomCaption = "score", ValueToAchieve = 1000},
            new Achievement {Id = 9, Category = Category.LeagueProgress, Title = "Achievements", MiddleCaption = "Bronze", BottomCaption = "League", ValueToAchieve = 1},
            new Achievement {Id = 10, Category = Category.LeagueProgress, Title = "Achievements", MiddleCaption = "Silver", BottomCaption = "League", ValueToAchieve = 1},
            new Achievement {Id = 11, Category = Category.LeagueProgress, Title = "Achievements", MiddleCaption = "Gold", BottomCaption = "League", ValueToAchieve = 1},
            new Achievement {Id = 12, Category = Category.LeagueProgress, Title = "Achievements", MiddleCaption = "Platinum", BottomCaption = "League", ValueToAchieve = 1},
            new Achievement {Id = 13, Category = Category.LeagueProgress, Title = "Achievements", MiddleCaption = "Diamond", BottomCaption = "League", ValueToAchieve = 1},
        };

        /// <summary>
        /// Reads the TextAsset's text as a LevelDirectory document; XmlSerializer throws
        /// InvalidOperationException on malformed XML. The returned list is the same object stored
        /// in _LevelDefs.
        /// </summary>
        public static List<LevelDefVO> LoadLevels(TextAsset xmlFile)
        {
            var serializer = new XmlSerializer(typeof(LevelDirectory));

            using (TextReader reader = new StringReader(xmlFile.text))
            {
                var levelDirectory = serializer.Deserialize(reader);

                _LevelDefs = ((LevelDirectory) levelDirectory)._LevelDefinisions;
                // Must come after _LevelDefs is assigned, since LoadMissions groups that list.
                LoadMissions();

                return _LevelDefs;
            }
        }

        // The missions of the level database, in its order; mission 1 starts unlocked.
        private static void LoadMissions()
        {
            // Clearing first lets LoadLevels run again without Add hitting keys left from an
            // earlier load.
            _TicTacToeMissionLevels_new.Clear();
            _TicTacToeMissionLevelsDiffculty_new.Clear();
            // GroupBy keeps the order in which mission ids first appear and keeps database order
            // inside each group, e.g. mission ids 1,1,2,2,2 give mission 1 with levels 1-2 and
            // mission 2 with levels 1-3.
            foreach (var missionLevels in _LevelDefs.GroupBy(x => x._MissionId))
            {
                // The title is built from the id, and only the mission with id 1 starts unlocked.
                var mission = new Mission {_ID = missionLevels.Key, _MissionTitle = "Mission " + missionLevels.Key, _IsLocked = missionLevels.Key != 1};
                // i is the zero-based position inside the mission, so levels are renumbered 1, 2,
                // 3 per mission.
                var levels = missionLevels.Select((x, i) => InMission(x, i + 1)).ToList();
                _TicTacToeMissionLevels_new.Add(mission, levels);
                // The renumbered ids are consecutive, so ToDictionary meets no duplicate key
                // within a mission.
                _TicTacToeMissionLevelsDiffculty_new.Add(mission._ID, levels.ToDictionary(x => x._LevelId, x => x._Difficulty));
            }
        }

        /// <summary>
        /// Builds a new object instead of changing the deserialized one, so _LevelDefs keeps the
        /// database ids while the mission tables get the in-mission number.
        /// </summary>
        private static LevelDefVO InMission(LevelDefVO level, int levelId)
        {
            return new LevelDefVO
            {
                _LevelId = levelId,
                _MissionId = level._MissionId,
                _RewardForWin = level._RewardForWin,
                _Difficulty = level._Difficulty,
                _BoardDimension = level._BoardDimension,
                _WinsRequired = level._WinsRequired,
                _DrawWinGame = level._DrawWinGame,
                _SymbolsToWin = level._SymbolsToWin,
                _ChanceToHumanStart = level._ChanceToHumanStart,
                _RotateChange = level._RotateChange,
                _Caption = level._Caption
            };
        }

        /// <summary>
        /// Takes a database id and searches _LevelDefs; First throws when no level matches.
        /// </summary>
        public static LevelDefVO GetLevelDefinition(int levelId)
        {
            return _LevelDefs.First(x => x._LevelId == levelId);
        }

        /// <summary>
        /// Takes a mission id and the 1-based level number inside that mission, as produced by
        /// InMission.
        /// </summary>
        public static LevelDefVO GetLevelDefinition(int missionId, int levelId)
        {
            return _TicTacToeMissionLevels.First(x => x.Key._ID == missionId).Value.First(x => x._LevelId == levelId);
        }

        /// <summary>
        /// Next level in database order. FindIndex gives -1 for an unknown id, so nextIndex becomes
        /// 0 and -1 is returned; for ids [5, 7, 9], 7 gives 9 and 9 gives -1 because index 3 is
        /// past the end.
        /// </summary>
        public static int GetNextLevelId(int levelId)
        {
            var nextIndex = _LevelDefs.FindIndex(x => x._LevelId == levelId) + 1;
            if (nextIndex > _LevelDefs.Count - 1 || nextIndex == 0)
                return -1;

            // Repeats the search, so the index here is the same as nextIndex.
            return _LevelDefs[_LevelDefs.FindIndex(x => x._LevelId == levelId) + 1]._LevelId;
        }

        /// <summary>
        /// Writes Levels.csv into the folder given by path, replacing any existing file, one row
        /// per level in the mission tables' order.
        /// </summary>
        public static void DumpLevelSetup(string path)
        {
            using (TextWriter tw = new StreamWriter(path + "/Levels.csv"))
            {
                tw.WriteLine("Mission, Level, Board, Symbols To Win, Wins Needed, DifficultyFrom, DifficultyTo, Reward, Chance for human start, ProbabilityDiff");

                // A running number over the whole campaign, unlike _LevelId, which restarts in
                // each mission.
                var i = 1;
                foreach (var val in _TicTacToeMissionLevels)
                {
                    foreach (var val2 in val.Value)
                    {
                        // Looked up by mission id and in-mission number, the same keys
                        // LoadMissions stored.
                        var d = GetLevelDifficulty(val.Key._ID, val2._LevelId);

                        // When defined probabilities are used, the last column joins
                        // value=probability pairs (three decimals) with "!"; Aggregate throws if
                        // that list is empty.
                        tw.WriteLine(string.Format("{0}, {1}, {2}x{3}, {4}, {5}, {6}, {7}, {8}, {9}, {10}", val.Key._ID, i, val2._BoardDimension.X(), val2._BoardDimension.Y(), val2._SymbolsToWin, val2._WinsRequired, d._BottomIndex, d._TopIndex, val2._RewardForWin, val2._ChanceToHumanStart, d._UseDefinedProbabilities ? d._ProbabilityDiffs.Select(x => string.Format("{0}={1:F3}", x.Value, x.Probability)).Aggregate((x, y) => x+"!"+y) : string.Empty));

                        i++;
                    }
                }

                tw.Flush();
            }
        }

        /// <summary>
        /// indexStart is zero-based over all missions' levels laid end to end; with missions of 3
        /// and 4 levels, GetLevels(2, 3) returns mission 1 level 3 and mission 2 levels 1-2.
        /// GetRange throws if the range runs past the end.
        /// </summary>
        public static List<LevelDefVO> GetLevels(int indexStart, int count)
        {
            return _TicTacToeMissionLevels.SelectMany(x => x.Value).ToList().GetRange(indexStart, count);
        }

        /// <summary>
        /// level is the in-mission number starting at 1; an unknown mission or level throws
        /// KeyNotFoundException.
        /// </summary>
        public static DifficultyRange GetLevelDifficulty(int mission, int level)
        {
            return _TicTacToeMissionLevelsDiffculty_new[mission][level];
        }

        public static DifficultyRange GetLevelDifficulty(int levelNumber)
        {
            // levelNumber counts from 1 across all missions in the tables' enumeration order; 0 or
            // a number past the total makes ElementAt throw.
            return _TicTacToeMissionLevelsDiffculty_new.SelectMany(x => x.Value.Values).ElementAt(levelNumber-1);
        }
        
        /// <summary>
        /// levelIndex is zero-based over the campaign. With missions of 3 and 4 levels, index 4
        /// becomes 1 after the first mission and -3 after the second, so the second mission's id is
        /// returned. An index past the total returns 0.
        /// </summary>
        public static int GetMissionId(int levelIndex)
        {
            var missionTotals = _TicTacToeMissionLevels.Select(x => new KeyValuePair<Mission, int>(x.Key, x.Value.Count));

            foreach (var missionVal in missionTotals)
            {
                levelIndex -= missionVal.Value;
                if (levelIndex < 0)
                {
                    return missionVal.Key._ID;
                }
            }
            return 0;
        }

        /// <summary>
        /// Returns the same dictionary object, so callers see it cleared and rebuilt by LoadLevels.
        /// </summary>
        public static Dictionary<Mission,List<LevelDefVO>> _TicTacToeMissionLevels
        {
            get { return _TicTacToeMissionLevels_new;}
        }

        /// <summary>
        /// The boost types available in tic tac toe, in this order.
        /// </summary>
        public static BoostType[] _TicTacToeBoosts =
        {
            BoostType.Rewind,
            BoostType.Inspector,
            BoostType.BlackOut
        };

        /// <summary>
        /// Level index to game mod type; it has no initializer here, so it must be assigned before
        /// GetGameMod is called.
        /// </summary>
        public static Dictionary<int,GameModType> _GameMods;

        /// <summary>
        /// Returns null when no mod is set for that level index.
        /// </summary>
        public static GameModType? GetGameMod(int levelIndex)
        {
            if(_GameMods.ContainsKey(levelIndex))
                return _GameMods[levelIndex];
            else
                return null;
        }

        /// <summary>
        /// Pre-filled grids keyed by an int; like _GameMods, it has no initializer here.
        /// </summary>
        public static Dictionary<int,PreFilledGrid> _FilledGrids;
        // The boost type a campaign level brings into play, by the level's number over the campaign.
        public static Dictionary<int,BoostType> _UnlockedBoostTypes = new Dictionary<int, BoostType>
        {
            {2, BoostType.Rewind},
            {3, BoostType.Inspector},
            {4, BoostType.BlackOut}
        };
        /// <summary>
        /// The tutorial set of pre-filled grids, also keyed by an int and left without an
        /// initializer.
        /// </summary>
        public static Dictionary<int,PreFilledGrid> _TutorialFilledGrids;
       }
}
