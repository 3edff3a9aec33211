/*
 * Fills the game over popup from the parameters the base class keeps in m_parameters, together
 * with the live session score from InGameCore. Its buttons close the popup first and then dispatch
 * the base class signals that the grid screen hooked up through Setlisteners. Two things decide
 * the layout: a non-negative star count shows stars, and a negative one shows the winner panel.
 * Which stage button shows depends on the next-level flags.
 */
using System;
using Assets.Main.Common.src.GameModels.Enums;
using Assets.Main.TicTacToeGlow.src.app.screens.screen;
using Assets.Main.TicTacToeGlow.src.game;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using I2.Loc;
using Nordedor.Framework.Utils.Extensions;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Assets.Main.TicTacToeGlow.src.app.screens.popup
{
    /// <summary>
    /// The game over popup of the grid screens: session score, title, stars or the winner's symbol, and
    /// the Play again / Next stage / Back buttons, which dispatch the listeners the grid screen set.
    /// Init parameters: [0] the screen Back returns to, [1] GameOverPopupParams, [2] LevelStatsVO or none.
    /// </summary>
    public class CamapingGameOverPopupView : GameOverPopupBaseScreen
    {
        public Button _PlayAgainButton;
        public Button _NextStageButton;
        public Button _BackToMenuButton;
        public Text _Tittle;
        public Text _Score;
        public Text _ScoreWin;
        public Text _PlayAgainButtonText;
        public StarsPanel _StarsPanel;
        public GameObject _WinnerPanel;
        public Image _WinnerImage;
        public GameObject _Draw;

        /// <summary>
        /// The Back button goes straight to the base Back, so unlike the other two buttons it
        /// dispatches no stage signal from here.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            _PlayAgainButton.onClick.AddListener(PlayAgainClick);
            _NextStageButton.onClick.AddListener(NextStageClick);
            _BackToMenuButton.onClick.AddListener(Back);
        }

        /// <summary>
        /// The two-argument form passes null for the third listener.
        /// </summary>
        public void Setlisteners(Action playAgainButton, Action nextStageButton)
        {
            Setlisteners(playAgainButton, nextStageButton, null);
        }

        public override void Init(object[] initParams)
        {
            base.Init(initParams);

            var statistics = InGameCore.Instace._WinStatistics;
            _Score.text = statistics._CircleWin + ":" + statistics._CrossWin;

            // Any one of these counts as a win title, a positive score change included. A lost
            // game with an override flag still reads "Congratulation".
            bool won = m_parameters._GameResult == GameResult.Win || m_parameters._OwerideWin || m_parameters._ScoreWin > 0;
            _Tittle.text = ScriptLocalization.Get(won ? "Congratulation" : "Try Again");
            // The sign comes from the score and the number from its absolute value. For example, 5
            // shows "+5", -3 shows "-3" and 0 shows nothing.
            _ScoreWin.text = m_parameters._ScoreWin == 0 ? string.Empty : (m_parameters._ScoreWin > 0 ? "+" : "-") + Mathf.Abs(m_parameters._ScoreWin);

            ProcessStars();
            ProcessStageButtons(m_parameters._CanGoToNextLevel, m_parameters._NextLocked);
        }

        private void ProcessStars()
        {
            // BaseGridView passes -1, so its games show the winner panel. A level that sets 0 or
            // more stars shows the star panel instead.
            if (m_parameters._Stars >= 0)
            {
                _StarsPanel.gameObject.Activate();
                _StarsPanel.SetStars(m_parameters._Stars);
                _WinnerPanel.Deactivate();
                return;
            }

            _StarsPanel.gameObject.Deactivate();
            _WinnerPanel.Activate();
            _WinnerImage.gameObject.SetActive(m_parameters._UseWinGraphic);
            if (m_parameters._UseWinGraphic)
            {
                _WinnerImage.sprite = m_parameters._WinGraphic;
            }
            _Draw.SetActive(m_parameters._GameResult == GameResult.Draw);
        }

        private void ProcessStageButtons(bool canGoNextLevel, bool nextLocked)
        {
            // Next stage shows only when both flags are true, and Play again shows in every other
            // case. Its caption reads "Next Game" whenever nextLocked is true, for example when
            // canGoNextLevel is false.
            bool next = canGoNextLevel && nextLocked;
            _NextStageButton.gameObject.SetActive(next);
            _PlayAgainButton.gameObject.SetActive(!next);
            _PlayAgainButtonText.text = ScriptLocalization.Get(!nextLocked ? "Play Again" : "Next Game");
        }

        /// <summary>
        /// The popup is closed before either signal fires, so the listeners start the next game
        /// with the popup already gone.
        /// </summary>
        private void PlayAgainClick()
        {
            ScreenHolder.Instance.CloseLastPopup();
            SIGNAL_PLAY_AGAIN.Dispatch();
            REMATCH_CALLBACK.Dispatch();
        }

        private void NextStageClick()
        {
            ScreenHolder.Instance.CloseLastPopup();
            SIGNAL_NEXT_STAGE.Dispatch();
        }
    }
}
