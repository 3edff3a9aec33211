/*
 * Screen telling the player to win more games before the leaderboard opens, showing progress as
 * current/needed. Done shows an ad and fades to the campaign of the current game. Back reloads the
 * Main scene when the current game is the one named Draw lines, and otherwise shows an ad and
 * navigates back.
 */
using Assets.Ads.Models.Enums;
using Assets.Main.Draw_Lines_Extra.Scripts.Game;
using Assets.Main.src.app.components;
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.Main.TicTacToeGlow.src.game.def;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.NordeDor.Unity.Framework.Screen.engine.Base;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Assets.Main.TicTacToeGlow.src.app.screens.screen
{
    public class PlaySomeGamesView : FadeableGenericBackScreenView
    {
        public GameObject _Panel;

        public Button _DoneButton;

        public Text _WinsNeeded;

        protected override void Awake()
        {
            base.Awake();
            _DoneButton.onClick.AddListener(DoneButtonClick);
        }

        public override void Init(object[] initParams)
        {
            base.Init(initParams);

            int winsNeeded = -1;
            int currWins = -1;

            // With more than two parameters, indexes 2 and 3 are read as ints, so such callers
            // must pass at least four with ints in both slots.
            if (initParams.Length > 2)
            {
                winsNeeded = (int)initParams[2];
                currWins = (int)initParams[3];
                _WinsNeeded.text = string.Format("{0}/{1}", currWins, winsNeeded);
            }
            else
            {
                // The fallback sums campaign and custom single-player wins over a fixed 8. For
                // example, 3 campaign wins and 2 custom wins show 5/8.
                _WinsNeeded.text = string.Format("{0}/{1}", GameModel.Instance._GameState._Statistics._CampainSinglePlayerWins + GameModel.Instance._GameState._Statistics._CustomSingleplayerWins,
                    8);
            }
            AnalyticsHelper.LogEvent("Leaderboard", "PlaySomeGames", string.Empty);
        }

        public override void Back()
        {
            // The current game counts as Draw lines only when an available game has both that name
            // and the current id.
            if (GameSettings._AvaliableGames.Any(x => x._Name == "Draw lines" && x._Id == GameModel.Instance._GameState._CurrentGameId))
            {
                StartCoroutine(SceneLoader.LoadSceneAsync("Main"));
            }
            else
            {
                AdsHelper.Instance.Interstitial.Show(InterestPosition.Basic);
                this.NavigateBack();
            }
        }

        private void DoneButtonClick()
        {
            AdsHelper.Instance.Interstitial.Show(InterestPosition.Basic);
            this.FadeScreen(GetGameCampain(GameModel.Instance._GameState._CurrentGameId));
        }
        
        /// <summary>
        /// Game id 1 goes to the chess campaign. Other games go to the old campaign screen when the
        /// tic-tac-toe campaign type is Old, and to GetCampaingScreen otherwise.
        /// </summary>
        private ScreenItem GetGameCampain(int gameId)
        {
            return gameId == 1 ? ScreenIds.GlowChess.ChessCampaignScreen : GameModel.Instance._GameState._TicTacToeGameState._CampaingType == CampaignType.Old ? ScreenIds.CampaignScreen : ScreenIds.GetCampaingScreen();
        }
    }
}
