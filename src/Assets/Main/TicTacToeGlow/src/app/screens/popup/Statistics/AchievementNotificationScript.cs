/*
 * A notification that shows one achievement widget. When clicked, it opens the player info panel
 * and removes itself.
 */
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Nordedor.Framework.Utils.Extensions;
using UnityEngine;

namespace Assets.Main.TicTacToeGlow.src.app.screens.popup.Statistics
{
    public class AchievementNotificationScript : MonoBehaviour
    {
        public Transform _AchievmentHolder;
        public GameObject[] _AchievementScriptPrefab;
        public void SetAchievemnet
            (Assets.Main.TicTacToeGlow.src.app.screens.screen.LeaderboardScreen.Achievments.Achievement achiev)
        {
            // Uses the same prefab choice as the profile panel: index 1 for league-progress
            // achievements and index 0 for all others.
            var go = Instantiate(_AchievementScriptPrefab[achiev.Category ==screen.LeaderboardScreen.Achievments.Category.LeagueProgress?1:0]);
            go.transform.SetParent(_AchievmentHolder);
            // Shrinks the widget to 70% and centers it on the holder's origin.
            go.GetComponent<RectTransform>().localScale = new Vector3(0.7f, 0.7f, 0.7f);
            go.GetComponent<RectTransform>().localPosition = Vector3.zero;
            go.GetComponent<IMonoAchievment>().SetAchievement(achiev);
        }

        public void OnClick()
        {

            PlayerAndNavigationPanelScript._Instance.PlayerInfoClick();
            // The notification destroys itself after the click, so it can only be used once.
            Destroy(gameObject);
        }
    }
}
