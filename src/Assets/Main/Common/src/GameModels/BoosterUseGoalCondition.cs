/*
 * Goal condition that sums the use counts of every boost type in the statistics, so any boost use
 * raises it.
 */
using System.Linq;
using Assets.Main.TicTacToeGlow.src.app.model;
using UnityEngine;

namespace Assets.Main.Common.src.GameModels
{
    public class BoosterUseGoalCondition : GoalCondition
    {
        public override int GetGoalConditionValue()
        {
            var gameModel = GameModel.Instance;
            return gameModel._GameState._Statistics._BoostUses.Sum(x => x.Value);
        }
    }
}
