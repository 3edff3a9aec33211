/*
 * Shows one of two screens when the scene starts, picked by the leaderboard flag in the shared
 * game state, and opens it through the shared screen holder under the same scene name.
 */
using UnityEngine;
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.NordeDor.Unity.Framework.Screen.engine;

namespace Assets.Main.Draw_Lines_Extra.Scripts.UI
{
    public class LeaderboardScene : MonoBehaviour
    {
        public Assets.Main.TicTacToeGlow.src.app.screens.screen.LeaderboardScreen.LeaderboardScreenView _LeaderboardScreen;


        void Start()
        {
			if (GameModel.Instance._GameState._LeaderboardActive)
			{
				ScreenHolder.Instance.ShowScreen(ScreenIds.LeaderboardScreen, "DrawLinesMain", true);
			}
			else
			{
				// The play-more screen also gets the value 12 and the player's current Draw Lines
				// level win count.
				ScreenHolder.Instance.ShowScreen(ScreenIds.PlaySomeGamesScreen, "DrawLinesMain", true, 12, GameModel.Instance._GameState._Statistics._DrawLinesLevelWins);
			}
        }


        void Update()
        {

        }

    }
}
