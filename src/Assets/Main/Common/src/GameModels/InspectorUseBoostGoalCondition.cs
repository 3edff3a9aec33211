using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.Main.TicTacToeGlow.src.app.ui.Boosts;
using UnityEngine;

namespace Assets.Main.Common.src.GameModels
{
    /// <summary>
    /// Goal condition whose value is the count stored for BoostType.Inspector in the boost-use
    /// statistics, read fresh from GameModel.Instance on every call.
    /// </summary>
    public class InspectorUseBoostGoalCondition : GoalCondition
    {
        public override int GetGoalConditionValue()
        {
            var gameModel = GameModel.Instance;
            return gameModel._GameState._Statistics._BoostUses[BoostType.Inspector];
        }
    }
}
