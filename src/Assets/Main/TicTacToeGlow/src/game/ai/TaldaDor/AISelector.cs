/*
 * Builds a medium-hard AI opponent by picking one of the listed engine types at random. The chosen
 * type is constructed by reflection with the board width, height and symbols needed to win, plus
 * the inactive tiles in the second overload. The chosen index is kept in a static field, so
 * MediumAiIndex can report which variant was made last.
 */
using Assets.Main.TicTacToeGlow.src.game.ai.TaldaDor.MediumHard._1;
using System.Collections.Generic;
using System;
using System.Linq;


namespace Assets.Main.TicTacToeGlow.src.game.ai.TaldaDor
{
    public static class AISelector
    {
        /// <summary>
        /// Activator.CreateInstance matches constructors by argument list. Every type here
        /// therefore needs a public (int, int, int) constructor and, for the second overload, an
        /// (int, int, int, List&lt;Tile&gt;) one.
        /// </summary>
        public static readonly List<Type> _Ais = new List<Type> { typeof(MediumHard._1.AIMediumHard),
                                                                typeof(MediumHard._2.AIMediumHard),
                                                                    typeof(MediumHard._3.AIMediumHard),
                                                                    typeof(MediumHard._4.AIMediumHard),
                                                                    typeof(MediumHard._5.AIMediumHard),
                                                                    typeof(MediumHard._6.AIMediumHard),
                                                                    typeof(MediumHard._7.AIMediumHard),
                                                                    typeof(MediumHard._8.AIMediumHard),
                                                                    typeof(MediumHard._9.AIMediumHard),
                                                                    typeof(MediumHard._10.AIMediumHard),
                                                                    typeof(MediumHard._11.AIMediumHard),
                                                                    typeof(MediumHard._12.AIMediumHard),
                                                                    typeof(MediumHard._13.AIMediumHard),
                                                                    typeof(MediumHard._14.AIMediumHard),
                                                                  };

        /// <summary>
        /// Shared by all callers; each Get call overwrites it with the newest pick.
        /// </summary>
        public static int _MediumIndex;
        public static IAIEngine GetMediumHardAi(int width, int height, int symbolsToWin)
        {
            // Random.Range with int arguments excludes the upper bound, so with 14 types this
            // yields 0 to 13.
            _MediumIndex = UnityEngine.Random.Range(0, _Ais.Count);
            return (IAIEngine)Activator.CreateInstance(_Ais[_MediumIndex], width, height, symbolsToWin);
        }
        public static IAIEngine GetMediumHardAi(int width, int height, int symbolsToWin,List<Tile> inactiveTiles)
        {
            _MediumIndex = UnityEngine.Random.Range(0, _Ais.Count);
            return (IAIEngine)Activator.CreateInstance(_Ais[_MediumIndex], width, height, symbolsToWin,inactiveTiles);
        }

       

        public static string MediumAiIndex()
        {
            // Reports the pick as a 1-based string: index 0 gives "1" and index 13 gives "14".
            return (_MediumIndex+1).ToString();
        }
    }
}
