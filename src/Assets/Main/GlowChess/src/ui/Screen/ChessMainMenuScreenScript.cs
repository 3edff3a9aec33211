/*
 * Chess main menu. Start wires each button once: single player fades to the campaign screen,
 * multiplayer starts a local game, and the rest open popups. Multiplayer writes a fixed two-player
 * setup into the shared chess game state and loads the game scene directly, with no setup screen.
 * The two shop buttons open the same popup and differ only in their analytics label.
 */
using Assets.Main.GlowChess.src.game;
using Assets.Main.GlowChess.src.game.Models;
using Assets.Main.src.app.components;
using Assets.Main.TicTacToeGlow.src.app;
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.NordeDor.Unity.Framework.Screen.engine.Base;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
using Assets.Main.TicTacToeGlow.src.game.leaderboard;
using Assets.Main.TicTacToeGlow.src.app.screens.screen.LeaderboardScreen;
using Assets.Ads.Models.Enums;

namespace Assets.Main.GlowChess.src.ui.Screen
{
    public class ChessMainMenuScreenScript : FadeableScreenView
    {
        public Button _SinglePlayer;
        public Button _Multiplayer;
        public Button _LeaderBoard;
        public Button _OptionButton;
        public Button _SelectGameButton;
        public Button _ShopUpButton;
        public Button _ShopDownButton;
        protected void Start()
        {
            _SinglePlayer.onClick.AddListener(() => { FadeScreen(ScreenIds.GlowChess.ChessCampaignScreen); });

            // AI is off, so both sides are played on this device, on a fixed 6x6 board with reward
            // 10; unlike the custom screen, no mission value is set.
            _Multiplayer.onClick.AddListener(() =>
            {
                GlowChessGameStateVO chessState = GameModel.Instance._GameState._GlowChessState;

                ChessGameLevelSetup chessGameLevelSetup = new ChessGameLevelSetup()
                {
                    _AiPlay = false,
                    _LevelDefinition = new ChessLevelDefinition()
                    {
                        _BoardDimension = new Vector2(6, 6),
                        _LevelId = 0,
                        _RewardForWin = 10,
                        _BoardFigureSetup = ChessHelper.GetTwoPlayerFigureSetup(6, 6)
                    }
                };

                chessState._GameLevelSetup = chessGameLevelSetup;

                SceneManager.LoadScene("GlowChessGameScene");
            });

            _OptionButton.onClick.AddListener(() => { ScreenHolder.Instance.ShowScreen(ScreenIds.OptionsPopup); });

            _SelectGameButton.onClick.AddListener(() => { ScreenHolder.Instance.ShowScreen(ScreenIds.Common.GameSelectPopup); });

            // Opens the leaderboard only when a leaderboard score exists, otherwise the
            // play-some-games screen, returning to this menu.
            _LeaderBoard.onClick.AddListener(() => { ScreenHolder.Instance.ShowScreen( LeaderboardHelper.HasLeaderboradScore() ? ScreenIds.LeaderboardScreen : ScreenIds.PlaySomeGamesScreen , ScreenIds.GlowChess.ChessMainMenuScreen, true ); } );

            _ShopUpButton.onClick.AddListener(() =>
            {
                AnalyticsHelper.LogEvent("Button - Click", "Shop", "Chess MainScreen Top");
                ScreenHolder.Instance.ShowScreen(ScreenIds.ShopPopup);
            });

            _ShopDownButton.onClick.AddListener(() =>
            {
                AnalyticsHelper.LogEvent("Button - Click", "Shop", "Chess MainScreen Bottom");
                ScreenHolder.Instance.ShowScreen(ScreenIds.ShopPopup);
            });
        }
        
        /// <summary>
        /// Any passed parameters are discarded; the base receives an empty array.
        /// </summary>
        public override void Init( object[] initParams )
        {
            base.Init(new object[]{});
        }
    }
}
