/*
 * Supplies the current number that a goal measures its progress against.
 */
using UnityEngine;

namespace Nordedor.Framework.UnityComponents.Goals
{
    public abstract class GoalCondition : ScriptableObject
    {
        public abstract int GetGoalConditionValue();
    }
}
