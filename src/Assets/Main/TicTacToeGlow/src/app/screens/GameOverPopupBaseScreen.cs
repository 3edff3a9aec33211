/*
 * A base popup for game-over screens. Init must run first; it stores the source screen and a
 * GameOverPopupParams from initParams. Callers attach actions to the signals through Setlisteners
 * or AddBackToMenuCallback. Back closes the popup, dispatches BACK_CALLBACK, shows an interstitial
 * ad, and logs an analytics event labelled from the source screen. It then fades back to that
 * screen.
 */
using Assets.Ads.Models.Enums;
using Assets.Main.Common.src;
using Assets.Main.src.app.components;
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.Main.TicTacToeGlow.src.app.screens.screen;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.NordeDor.Unity.Framework.Screen.engine.Base;
using strange.extensions.signal.impl;
using System;
using Nordedor.Framework.Utils.Extensions;
using UnityEngine;

namespace Assets.Main.TicTacToeGlow.src.app.screens
{
    public class GameOverPopupBaseScreen : BasePopupScreen
    {
        /// <summary>
        /// This is set in Init from initParams[0]. Back uses it for the analytics labels and as the
        /// screen to fade back to.
        /// </summary>
        private ScreenItem m_sourcePage;

        protected GameOverPopupParams m_parameters;

        public Signal SIGNAL_PLAY_AGAIN = new Signal();

        public Signal SIGNAL_NEXT_STAGE = new Signal();

        public Signal BACK_CALLBACK = new Signal();

        public Signal REMATCH_CALLBACK = new Signal();

        /// <summary>
        /// The popup is closed before BACK_CALLBACK is dispatched, so back listeners run after it
        /// is gone. If Back runs before Init, m_sourcePage is null and GetSource throws.
        /// </summary>
        public override void Back()
        {
            ScreenHolder.Instance.CloseLastPopup();
            BACK_CALLBACK.Dispatch();

            AdsHelper.Instance.Interstitial.Show(InterestPosition.Basic);

            AnalyticsHelper.LogEvent( "99_GameOverBack", GetSource(m_sourcePage), Get2ndLabel(m_sourcePage));

            ScreenHolder.Instance.FadeScreen(m_sourcePage);
        }

        /// <summary>
        /// Screens are compared by _ScreenId in order, and any unmatched screen falls through to
        /// "GameOverHuman".
        /// </summary>
        private static string GetSource(ScreenItem screen)
        {
            if (screen._ScreenId == ScreenIds.GetCampaingScreen()._ScreenId)
                return "GameOverCampaingSingleplayer";
            if (screen._ScreenId == ScreenIds.CustomSinglePlayerScreen._ScreenId)
                return "GameOverCustomSingleplayer";
            if (screen._ScreenId == ScreenIds.PlayWithHumanScreen._ScreenId)
                return "GameOverHumanMultiplayer";
            if (screen._ScreenId == ScreenIds.MultiplayerLobyScreen._ScreenId )
                return "GameOverAiMultiplayer";

            return "GameOverHuman";
        }

        /// <summary>
        /// On the campaign screen the label is padded to four digits, so level 7 gives
        /// "Level_0007". The other known screens use the name of the game result, and an unknown
        /// screen gives an empty string.
        /// </summary>
        private string Get2ndLabel(ScreenItem screen)
        {
            if (screen._ScreenId == ScreenIds.GetCampaingScreen()._ScreenId)
            {
                var levelNumber = GameModel.Instance._GameState._TicTacToeGameState._PlayLevel.GetLevelNumber();
                return $"Level_{levelNumber:D4}";
            }
            if (screen._ScreenId == ScreenIds.CustomSinglePlayerScreen._ScreenId)
                return m_parameters._GameResult.ToString();
            if (screen._ScreenId == ScreenIds.PlayWithHumanScreen._ScreenId)
                return m_parameters._GameResult.ToString();
            if (screen._ScreenId == ScreenIds.MultiplayerLobyScreen._ScreenId)
                return m_parameters._GameResult.ToString();


            return System.String.Empty;
        }

        /// <summary>
        /// REMATCH_CALLBACK is left untouched here.
        /// </summary>
        protected virtual void ClearListeners()
        {
            SIGNAL_PLAY_AGAIN.RemoveAllListeners();
            SIGNAL_NEXT_STAGE.RemoveAllListeners();
            BACK_CALLBACK.RemoveAllListeners();
        }

        /// <summary>
        /// The listeners are cleared first so that reopening the popup does not stack handlers. A
        /// null action leaves that signal with no listener.
        /// </summary>
        public virtual void Setlisteners(Action playAgainButton, Action nextStageButton, Action backAction)
        {
            ClearListeners();

            if (playAgainButton != null)
            {
                SIGNAL_PLAY_AGAIN.AddListener(playAgainButton);
            }

            if (nextStageButton != null)
            {
                SIGNAL_NEXT_STAGE.AddListener(nextStageButton);
            }

            if (backAction != null)
            {
                BACK_CALLBACK.AddListener(backAction);
            }
        }

        /// <summary>
        /// This adds a listener without clearing, so it stacks next to any backAction from
        /// Setlisteners. A later Setlisteners call removes it.
        /// </summary>
        public void AddBackToMenuCallback(Action backAction)
        {
            BACK_CALLBACK.AddListener(backAction);
        }

        /// <summary>
        /// initParams[0] must be a ScreenItem and initParams[1] a GameOverPopupParams; any other
        /// type throws at the cast.
        /// </summary>
        public override void Init(object[] initParams)
        {
            base.Init(initParams);
            m_sourcePage = (ScreenItem)initParams[0];
            m_parameters = (GameOverPopupParams)initParams[1];
        }
    }
}
