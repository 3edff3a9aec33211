/*
 * Shows a reward popup when a goal that has an entry in _GoalRewards is reached, after
 * TimeoutSingleton's delay of 1. The popup text joins the goal's localized name, looked up as
 * "Goals_" plus the goal name, with the localized goal-reached phrase.
 */
using Assets.NordeDor.Unity.Framework.Screen.engine;
using DTValidator.Internal;
using I2.Loc;
using Nordedor.Framework.Utils.TimeManazment;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;
using System.Linq;


namespace Nordedor.Framework.UnityComponents.Goals
{
    public class TicTacToeGoalSystem : MonoGoalSystem
    {
        public TicTacToeGoalRewards[] _GoalRewards;

        public override void ProcessGoalRewards(Goal goal)
        {
            var rewards = _GoalRewards.FirstOrDefault(x => x._GoalId == goal._Id);
            if (rewards != null)
            {
                TimeoutSingleton.Add(1, () =>
                {
                    var rewardText = ScriptLocalization.Get("Goals_" + goal._Name) + " " + ScriptLocalization.Goals_GoalReached;
                    // RewardPopupView.Init casts its first parameter to List<Reward> and reads the
                    // caption second, hence ToList and this order.
                    ScreenHolder.Instance.ShowScreen(ScreenIds.RewardPopup, System.Linq.Enumerable.ToList(rewards._Rewards), rewardText);
                });
                
            }
        }
    }

}
