/*
 * Goal condition reporting _CampainSinglePlayerWins from GameModel.Instance's statistics, re-read
 * each time a goal updates.
 */
using Assets.Main.TicTacToeGlow.src.app.model;
using UnityEngine;

namespace Assets.Main.Common.src.GameModels
{
    public class CamapingMatchesGoalCondition : GoalCondition
    {
        public override int GetGoalConditionValue()
        {
            var gameModel = GameModel.Instance;
            return gameModel._GameState._Statistics._CampainSinglePlayerWins;
        }
    }
}
