/*
 * Shows a reward popup when a goal pays out, with the rewards as a list and a title made of the
 * localized goal name plus the goal-reached text.
 */
using System.Linq;
using Assets.Main.Common.src.GameModels;
using Assets.Main.Common.src.MonoBehaviours;
using Assets.Main.Common.src.Screen.engine;
using Assets.Main.src.app.utils.timeoutManager;
using UnityEngine;

namespace Assets.Main.Common.src.MonoBehaviours
{
    public class TicTacToeGoalSystem : MonoGoalSystem
    {
        public override void ProcessGoalRewards(GoalRewards rewards, Goal goal)
        {
            if (rewards != null)
            {
                // Queued through TimeoutSingleton with 1f rather than shown at once; null rewards
                // show nothing.
                TimeoutSingleton.Add( 1f,
                    () => ScreenHolder.Instance.ShowScreen(ScreenIds.RewardPopup, rewards._Rewards.ToList(),
                        I2.Loc.ScriptLocalization.Get("Goals_"+goal._Name)+" "+I2.Loc.ScriptLocalization.Goals_GoalReached));
            }
        }
    }
}
