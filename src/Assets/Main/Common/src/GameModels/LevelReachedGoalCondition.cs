/*
 * Goal condition returning LastCompletedIndex of the mission stats in GameModel.Instance's
 * tic-tac-toe game state.
 */
using Assets.Main.TicTacToeGlow.src.app.model;
using UnityEngine;

namespace Assets.Main.Common.src.GameModels
{
    public class LevelReachedGoalCondition : GoalCondition
    {
        public override int GetGoalConditionValue()
        {
            GameModel gameModel = GameModel.Instance;
            return gameModel._GameState._TicTacToeGameState._MissionStats.LastCompletedIndex();
        }
    }
}
