/*
 * Level lookups and numbering over the campaign's mission list, plus a mapping from reward types
 * to boosts. Level numbers are counted across all missions in list order, so they depend on the
 * order of the missions and of each mission's levels.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Main.Common.src.GameModels;
using Assets.Main.Common.src.GameModels.Enums;
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.Main.TicTacToeGlow.src.app.ui.Boosts;

namespace Assets.Main.Common.src
{
    public static class CommonExtensions
    {
        // The level's number counted over all missions, as the campaign map shows it.
        public static int GetLevelNumber(this TicTacToeGameLevelSetup level)
        {
            // Adds the levels of all earlier missions to the level's own id. For example, 12
            // levels before the mission plus _LevelId 3 gives 15.
            return GameModel.Instance.GetLevelsCountBeforeMission(level._Mission) + level._LevelDefinition._LevelId;
        }

        /// <summary>
        /// Returns null when no mission has missionId, or when that mission has no level with
        /// levelId.
        /// </summary>
        public static Level GetLevelStats(this List<Mission> missions, int missionId, int levelId)
        {
            var mission = missions.FirstOrDefault(x => x._ID == missionId);
            return mission == null ? null : mission._Levels.FirstOrDefault(x => x.ID == levelId);
        }

        // The number, counted over all missions in order, of the last completed level; 0 when none is.
        public static int LastCompletedIndex(this List<Mission> missions)
        {
            // The count is 1-based and gaps do not matter. For completion flags [true, true,
            // false, true] the result is 4.
            int index = 0;
            int lastCompleted = 0;
            foreach (var level in missions.SelectMany(x => x._Levels))
            {
                index++;
                if (level._Completed)
                    lastCompleted = index;
            }

            return lastCompleted;
        }

        public static BoostType? ToBoostType(this RewardType rewardType)
        {
            // Only the three specific-boost rewards map to a boost; every other reward type gives
            // null.
            switch (rewardType)
            {
                case RewardType.SpecificBoostRewind:
                    return BoostType.Rewind;
                case RewardType.SpecificBoostInspector:
                    return BoostType.Inspector;
                case RewardType.SpecificBoostBlackout:
                    return BoostType.BlackOut;
                default:
                    return null;
            }
        }
    }
}
