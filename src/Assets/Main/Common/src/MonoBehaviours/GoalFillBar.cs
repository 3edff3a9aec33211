/*
 * Shows progress toward the goal system's active goal as a fill bar, with a localized goal label
 * and icon, and hides itself when the goal system is inactive or has no active goal.
 */
using Assets.Main.Common.src.GameModels;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.Common.src.MonoBehaviours {
	public class GoalFillBar : FillBar {
		public Image _GoalGraphic;
		public Text _UnlockLabel;

		void OnEnable() {
			gameObject.SetActive(MonoGoalSystem.IsActive());
			if (MonoGoalSystem.IsActive()) {
				UpdateGoal();
			}
		}

		public void UpdateGoal() {
			Goal goal = MonoGoalSystem.GetActiveGoal();
			if (goal != null){
				gameObject.Activate();
				SetFill(goal._Value, goal._ValueToAchieve, false);
				// The localization key is "Goals_" followed by the goal's name.
				_UnlockLabel.text = string.Format("{0}", I2.Loc.ScriptLocalization.Get("Goals_" + goal._Name));
				_GoalGraphic.sprite = MonoGoalSystem.GetGoalGraphic(goal);
			}else{
				gameObject.Deactivate();
			}
		}
	}
}
