/*
 * Lets a game-select list item switch the active game. Its button calls SelectGame with the item's
 * configured id, which is compared with the id saved in GameModel's game state. When the two
 * differ, the new id is stored and saved, the change is logged, the current screen record is
 * cleared and the chosen game's scene is loaded. OnEnable shows the item's selection highlight
 * only while its id matches the saved one, so the highlight is refreshed every time the item is
 * enabled.
 */
using System.Linq;
using Assets.Main.TicTacToeGlow.src.app;
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.Main.TicTacToeGlow.src.game.def;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.NordeDor.Unity.Framework.Screen.engine.Base;
using Nordedor.Framework.UnityComponents.Goals;
using Nordedor.Framework.UnityComponents.Utils;
using Nordedor.Framework.Utils.Extensions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Assets.Main.Common.src.Popup.GameSelect
{
    public class GameItemScript : MonoBehaviour
    {
        public int _GameId;
        public Button _GameButton;
        public GameObject _SelectedPanel;

        void Start()
        {
            _GameButton.onClick.AddListener(() => { SelectGame(_GameId); });
        }

        public void SelectGame(int gameId)
        {
            var currentGame = GameSettings._AvaliableGames.FirstOrDefault(x => x._Id == GameModel.Instance._GameState._CurrentGameId);
            // An id that is not in GameSettings._AvaliableGames falls back to the current game, so
            // the id check below sees no change and nothing happens.
            var selectedGame = GameSettings._AvaliableGames.FirstOrDefault(x => x._Id == gameId) ?? currentGame;

            if (currentGame._Id != selectedGame._Id)
            {
                GameModel.Instance._GameState._CurrentGameId = selectedGame._Id;
                GameModel.Instance.Save();


                AnalyticsHelper.LogEvent("Game", "SelectGame", string.Format("Change from {0} to {1}", currentGame._Name, selectedGame._Name));

                // The current screen is cleared before the new scene loads, so no screen from the
                // old scene stays recorded as current.
                ScreenHolder._CurrentScreen = null;
                SceneManager.LoadScene(selectedGame._Scene);
            }
        }

        void OnEnable()
        {
            if (GameModel.Instance._GameState._CurrentGameId == _GameId)
            {
                _SelectedPanel.Activate();
            }
            else
            {
                _SelectedPanel.Deactivate();
            }
        }
    }
}
