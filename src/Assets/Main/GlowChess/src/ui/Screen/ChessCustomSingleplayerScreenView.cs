/*
 * Custom single-player setup screen. Drop-downs set board height, width and AI difficulty, and
 * each change recalculates the win reward shown on screen. Play builds a level setup from those
 * values, stores it in the shared chess game state and loads the game scene. Init resets the
 * screen to a 4x4 board on Easy.
 */
using Assets.Main.Common.src.GameModels;
using Assets.Main.GlowChess.src.game.Models;
using Assets.Main.GlowChess.src.game;
using Assets.Main.src.app.components;
using Assets.Main.TicTacToeGlow.src.game.ai;
using Assets.Main.TicTacToeGlow.src.game.def;
using Assets.Main.TicTacToeGlow.src.game.leaderboard;
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.Main.TicTacToeGlow.src.app.screens.screen;
using Assets.Main.TicTacToeGlow.src.app.screens.screen.LeaderboardScreen;
using Assets.Main.TicTacToeGlow.src.app.ui;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.NordeDor.Unity.Framework.Screen.engine.Base;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Assets.Ads.Models.Enums;

namespace Assets.Main.GlowChess.src.ui.Screen
{
    public class ChessCustomSingleplayerScreenView : FadeableScreenView
    {
        public Button _OptionButton;
        public Button _BackButton;
        public Button _PlayButton;

        public LeagueRankButtonScript _ButonScript;

        public DropDownList _GridDropDownHeight;
        public DropDownList _GridDropDownWidth;
        public DropDownList _ComputerDificulty;

        public Text _RewardText;

        public Text _ScoreText;

        /// <summary>
        /// Win reward recalculated by RefreshScore and copied into the level definition on Play.
        /// </summary>
        private int m_rewardForWin;

        private Vector2 _GridDimensons = new Vector2(3, 3);

        public DifficultyRange _Difficulty;
		
		protected void Start()
        {
            _OptionButton.onClick.AddListener(() => { ScreenHolder.Instance.ShowScreen(ScreenIds.OptionsPopup); });
            _BackButton.onClick.AddListener(Back);

            // Mission -1 and AI on mark this as a custom game against the computer, using the
            // current board size, difficulty and reward.
            _PlayButton.onClick.AddListener(( ) =>
			{
                GlowChessGameStateVO chessState = GameModel.Instance._GameState._GlowChessState;

                ChessGameLevelSetup chessGameLevelSetup = new ChessGameLevelSetup()
                {
                    _AiPlay = true,
                    _Mission = -1,
                    _LevelDefinition = new ChessLevelDefinition()
                    {
                        _BoardDimension = _GridDimensons,
                        _Difficulty = _Difficulty,
                        _BoardFigureSetup = ChessHelper.GetTwoPlayerFigureSetup(_GridDimensons.x, _GridDimensons.y),
                        _RewardForWin = m_rewardForWin
                    }
                };

                // The setup is written into the shared model before the scene load, so the game
                // scene can read it from there.
                chessState._GameLevelSetup = chessGameLevelSetup;

                SceneManager.LoadScene("GlowChessGameScene");
			});

            // Opens the leaderboard only when a leaderboard score exists, otherwise the
            // play-some-games screen, with this screen as the return target.
            _ButonScript.AddListener(( ) =>
            {
                FadeScreen( LeaderboardHelper.HasLeaderboradScore() ? ScreenIds.LeaderboardScreen : ScreenIds.PlaySomeGamesScreen, ScreenIds.GlowChess.CustomChessSingleplayerScreen, true );
            });

            _GridDropDownHeight.CHANGE_INDEX.AddListener(ChangeGridHeight);
            _GridDropDownWidth.CHANGE_INDEX.AddListener(ChangeGridWidth);
            _ComputerDificulty.CHANGE_INDEX.AddListener(ChangeDificulty);
        }
        
        public override void Back()
        {
            AdsHelper.Instance.Interstitial.Show(InterestPosition.Basic);
            FadeScreen(ScreenIds.GlowChess.ChessCampaignScreen);
        }
        
        private void ChangeDificulty(int index)
		{
			_Difficulty = new DifficultyRange()
			{
				_BottomIndex = (Difficulty)index,
				_TopIndex = (Difficulty)index,
			};

            RefreshScore();
		}
		
		private void ChangeGridHeight(int index)
		{
			// A drop-down index maps to a size of index + 3, so index 0 gives 3 rows and index 1
			// gives 4.
			_GridDimensons = new Vector2(index + 3, _GridDimensons.y);

            RefreshScore();
		}
		
		private void ChangeGridWidth(int index)
		{
			_GridDimensons = new Vector2( _GridDimensons.x, index + 3 );

            RefreshScore();
		}

        private void RefreshScore()
        {
            // Reward is (width - 2 + height - 2) times the per-difficulty reward. For example, a
            // 4x4 board gives 4 times the entry for _Difficulty._Difficulty.
            m_rewardForWin = ( (int)_GridDimensons.x - 2 + (int)_GridDimensons.y - 2 ) * GameSettings._WinRewardForDificulty[ (int)_Difficulty._Difficulty ];

            _RewardText.text = string.Format("{0}<size=26>/per win</size>", m_rewardForWin);
        }

		public override void Init(object[] initParams)
		{
			base.Init(new object[]{});
			
			// Index 1 passed to the height and width drop-downs below maps to 4 under the +3 rule,
			// matching this 4x4 default.
			_GridDimensons = new Vector2(4, 4);
			
			_Difficulty = new DifficultyRange()
			{
				_BottomIndex = Difficulty.Easy,
				_TopIndex = Difficulty.Easy,
			};
			
			_GridDropDownHeight.SelectIndex(1);
			
			_GridDropDownWidth.SelectIndex(1);
			
			_ComputerDificulty.SelectIndex(1);

            // Shows the player's experience, not the reward.
            _ScoreText.text = Assets.Main.TicTacToeGlow.src.app.model.GameModel.Instance._GameState.Experience.ToString();

            _ButonScript.SetActive( GameModel.Instance._GameState._LeaderboardActive, true );

            // Runs last, so the reward text reflects the defaults set above.
            RefreshScore();			
		}
	}
}
