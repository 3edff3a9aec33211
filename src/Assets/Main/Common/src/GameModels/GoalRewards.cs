/*
 * Asset pairing a goal id with an array of Reward entries, labelled through ArrayElementTitle by
 * RewardType.
 */
using UnityEngine;

namespace Assets.Main.Common.src.GameModels
{
    public class GoalRewards : ScriptableObject
    {
        [HideInInspector] public int _GoalId;

        [ArrayElementTitle("RewardType")] public Reward[] _Rewards;
    }
}
