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

        public static Dictionary<Mission, List<ChessLevelDefinition>> _ChessLevelMissionDefinitions= new Dictionary<Mission, List<ChessLevelDefinition>>()
    {
      {
          Mission.SandBox,
          new List<ChessLevelDefinition>()
          {
                  //Level 1    
                  new ChessLevelDefinition(0, new DifficultyRange(0, 10), FigureType.Pawn),

                  //Level 2
                  new ChessLevelDefinition(1, new DifficultyRange(10, 21), FigureType.Knight),

                  //Level 3
                  new ChessLevelDefinition(2, new DifficultyRange(21, 32), FigureType.Rook),
          }
      },
      {
          Mission.SandBox1,
          new List<ChessLevelDefinition>()
          {
                  //Level 1    
                  new ChessLevelDefinition(0, new DifficultyRange(0, 10), FigureType.Pawn),

                  //Level 2
                  new ChessLevelDefinition(1, new DifficultyRange(10, 21), FigureType.Knight),

                  //Level 3
                  new ChessLevelDefinition(2, new DifficultyRange(21, 32), FigureType.Rook),
          }
      },
      {
          Mission.SandBox2,
          new List<ChessLevelDefinition>()
          {
                  //Level 1    
                  new ChessLevelDefinition(0, new DifficultyRange(0, 10), FigureType.Pawn),

                  //Level 2
                  new ChessLevelDefinition(1, new DifficultyRange(10, 21), FigureType.Knight),

                  //Level 3
                  new ChessLevelDefinition(2, new DifficultyRange(21, 32), FigureType.Rook),
          }
      },
    };



        public static int[] _SymbolsToWin = new int[] { 0, 0, 3, 3, 0, 3, 0, 3, 0, 4, 0, 4, 0, 4, 0, 5, 0, 5, 0, 0, 5, 0, 5, 0, 5, 0, 6, 0, 6, 0, 0, 6, 0, 6, 0, 6, 0, 0, 7, 0, 7, 0, 7, 0, 7, 0, 7, 0, 7, 0, 7, 0, 7, 0, 7, 0, 7, 0, 7, 0, 7, 0, 7, 0, 7, 0, 7, 0, 8, 0, 8, 0, 8, 0, 8, 0, 8, 0, 8, 0, 8, 8, 0, 8, 0, 9, 0, 9, 0, 9, 0, 9, 0, 9, 0, 9, 0, 0, 9, 0 };
        public static int[] _WinRewardForSymbolsToWin = new int[] { 0, 0, 10, 10, 0, 10, 0, 10, 0, 15, 0, 15, 0, 15, 0, 25, 0, 25, 0, 0, 25, 0, 25, 0, 25, 0, 35, 0, 35, 0, 0, 35, 0, 35, 0, 35, 0, 0, 50, 0, 50, 0, 50, 0, 50, 0, 50, 0, 50, 0, 50, 0, 50, 0, 50, 0, 50, 0, 50, 0, 50, 0, 50, 0, 50, 0, 50, 0, 115, 0, 115, 0, 115, 0, 115, 0, 115, 0, 115, 0, 115, 120, 0, 120, 0, 120, 0, 120, 0, 120, 0, 120, 0, 120, 0, 0, 120, 0 };
        public static int[] _WinRewardForGridDimensions = new int[] { 0, 0, 10, 10, 0, 15, 0, 25, 0, 35, 0, 50, 0, 70, 0, 100, 0, 140, 0, 0, 180, 0, 250, 0, 325, 0, 400, 0, 500, 0, 0, 650, 0, 815, 0, 1000, 0, 0, 1250, 0, 1540, 0, 1850, 0, 2200, 0, 2600, 0, 3050, 0, 3550, 0, 4100, 0, 4700, 0, 5350, 0, 6050, 0, 6800, 0, 7600, 0, 8450, 0, 9350, 0, 10310, 0, 11330, 0, 12410, 0, 13550, 0, 14750, 0, 16010, 16020, 0, 17360, 0, 18800, 0, 20340, 0, 21980, 0, 23720, 0, 25560, 0, 0, 27500, 0 };
        public static int[] _WinRewardForDificulty = new int[] { 0, 0, 10, 10, 0, 10, 0, 10, 0, 15, 0, 15, 0, 15, 0, 25, 0, 25, 0, 0, 25, 0, 25, 0, 25, 0, 35, 0, 35, 0, 0, 35, 0, 35, 0, 35, 0, 0, 50, 0, 50, 0, 50, 0, 50, 0, 50, 0, 50, 0, 50, 0, 50, 0, 50, 0, 50, 0, 50, 0, 50, 0, 50, 0, 50, 0, 50, 0, 115, 0, 115, 0, 115, 0, 115, 0, 115, 0, 115, 0, 115, 120, 0, 120, 0, 120, 0, 120, 0, 120, 0, 120, 0, 120, 0, 0, 120, 0 };

        public static List<GameDefinition> _AvaliableGames = new List<GameDefinition>()
    {
        new GameDefinition {_Id = 0, _Name = "Tic Tac Toe", _Scene = "MainScene", _BaseScreen = ScreenIds.MainMenuScreen, _UseScreenHolder = true}
    };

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

        public static Dictionary<Mission,List<LevelDefVO>> _TicTacToeMissionLevels_new = new Dictionary<Mission,List<LevelDefVO>>();

        public static Dictionary<int, Dictionary<int, DifficultyRange>> _TicTacToeMissionLevelsDiffculty_new;

        public static List<LevelDefVO> _LevelDefs;

        public static List<Achievement> _AchievmentDefs;

        public static List<LevelDefVO> LoadLevels(TextAsset xmlFile)
        {
            var serializer = new XmlSerializer(typeof(LevelDirectory));

            using (TextReader reader = new StringReader(xmlFile.text))
            {
                var levelDirectory = serializer.Deserialize(reader);

                _LevelDefs = ((LevelDirectory) levelDirectory)._LevelDefinisions;

                return _LevelDefs;
            }
        }

        public static LevelDefVO GetLevelDefinition(int levelId)
        {
            return _LevelDefs.First(x => x._LevelId == levelId);
        }

        public static LevelDefVO GetLevelDefinition(int missionId, int levelId)
        {
            return _TicTacToeMissionLevels.First(x => x.Key._ID == missionId).Value.First(x => x._LevelId == levelId);
        }

        public static int GetNextLevelId(int levelId)
        {
            var nextIndex = _LevelDefs.FindIndex(x => x._LevelId == levelId) + 1;
            if (nextIndex > _LevelDefs.Count - 1 || nextIndex == 0)
                return -1;

            return _LevelDefs[_LevelDefs.FindIndex(x => x._LevelId == levelId) + 1]._LevelId;
        }

        public static void DumpLevelSetup(string path)
        {
            using (TextWriter tw = new StreamWriter(path + "/Levels.csv"))
            {
                tw.WriteLine("Mission, Level, Board, Symbols To Win, Wins Needed, DifficultyFrom, DifficultyTo, Reward, Chance for human start, ProbabilityDiff");

                var i = 1;
                foreach (var val in _TicTacToeMissionLevels)
                {
                    foreach (var val2 in val.Value)
                    {
                        var d = GetLevelDifficulty(val.Key._ID, val2._LevelId);

                        tw.WriteLine(string.Format("{0}, {1}, {2}x{3}, {4}, {5}, {6}, {7}, {8}, {9}, {10}", val.Key._ID, i, val2._BoardDimension.X(), val2._BoardDimension.Y(), val2._SymbolsToWin, val2._WinsRequired, d._BottomIndex, d._TopIndex, val2._RewardForWin, val2._ChanceToHumanStart, d._UseDefinedProbabilities ? d._ProbabilityDiffs.Select(x => string.Format("{0}={1:F3}", x.Value, x.Probability)).Aggregate((x, y) => x+"!"+y) : string.Empty));

                        i++;
                    }
                }

                tw.Flush();
            }
        }

        public static List<LevelDefVO> GetLevels(int indexStart, int count)
        {
            return _TicTacToeMissionLevels.SelectMany(x => x.Value).ToList().GetRange(indexStart, count);
        }

        public static DifficultyRange GetLevelDifficulty(int mission, int level)
        {
            return _TicTacToeMissionLevelsDiffculty_new[mission][level];
        }

        public static DifficultyRange GetLevelDifficulty(int levelNumber)
        {
            return _TicTacToeMissionLevelsDiffculty_new.SelectMany(x => x.Value.Values).ElementAt(levelNumber-1);
        }
        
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

        public static Dictionary<Mission,List<LevelDefVO>> _TicTacToeMissionLevels
        {
            get { return _TicTacToeMissionLevels_new;}
        }

        public static BoostType[] _TicTacToeBoosts =
        {
            BoostType.BOOST_RANDOM_PICK, //0
            BoostType.BOOST_RANDOM_PICK_REMOTE, //1
            BoostType.BOOST_FIXED_PICK, //2
            BoostType.BOOST_SMART_RANDOM_PICK, //3
            BoostType.BOOST_RECYCLE_MOVES, //4
            BoostType.BOOST_SMART_RANDOM_PICK_H4, //5
            BoostType.BOOST_RANDOM_PICK_H4, //6
            BoostType.BOOST_ELEVATED_MOVES, //7
            BoostType.BOOST_ROWNIZE_MOVES //8
        };

        public static Dictionary<int,GameModType> _GameMods;

        public static GameModType? GetGameMod(int levelIndex)
        {
            if(_GameMods.ContainsKey(levelIndex))
                return _GameMods[levelIndex];
            else
                return null;
        }

        public static Dictionary<int,PreFilledGrid> _FilledGrids;
        public static Dictionary<int,BoostType> _UnlockedBoostTypes;
        public static Dictionary<int,PreFilledGrid> _TutorialFilledGrids;
       }
}
