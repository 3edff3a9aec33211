/*
 * A fill bar that shows the goal system's active goal. It fills according to the goal's progress
 * and shows that goal's caption and graphic.
 */
using Nordedor.Framework.Utils.Extensions;
using UnityEngine.UI;
using Assets.Main.Common.src.MonoBehaviours;

namespace Nordedor.Framework.UnityComponents.Goals
{
    public class GoalFillBar: FillBar
    {
        public Image _GoalGraphic;
        public Text _UnlockLabel;

        void OnEnable()
        {

            // The bar hides itself when the goal system is off and updates only when the system is
            // on.
            gameObject.SetActive(MonoGoalSystem.IsActive());

            if (MonoGoalSystem.IsActive())
            {
                UpdateGoal();
            }
        }

        public void UpdateGoal()
        {
            // GetActiveGoal first runs UpdateGoals, so this call may finish the goal, process its
            // rewards, move on to another goal and save.
            var goal = MonoGoalSystem.GetActiveGoal();
            if (goal != null)
            {
                gameObject.Activate();
                // The fill is _Value out of _ValueToAchieve, so a goal at 3 of 10 shows 30
                // percent.
                SetFill(goal._Value, goal._ValueToAchieve,false,1);
                _UnlockLabel.text = MonoGoalSystem.GetGoalCaption(goal);
                _GoalGraphic.sprite = MonoGoalSystem.GetGoalGraphic(goal);
            }
            else
            {
                gameObject.Deactivate();
            }
        }
    }
}
