/*
 * Base for goal sources; each subclass returns one current number that Goal.UpdadeGoal measures
 * progress with.
 */
using UnityEngine;

namespace Assets.Main.Common.src.GameModels
{
    public abstract class GoalCondition : ScriptableObject
    {
        public abstract int GetGoalConditionValue();
    }
}
