using UnityEngine;

namespace Nordedor.Framework.UnityComponents.Goals
{
    /// <summary>
    /// Use this to store appropriate rewards for goals
    /// </summary>
    public class GoalRewards : ScriptableObject
    {
        [HideInInspector]
        public int _GoalId;
    }
}
