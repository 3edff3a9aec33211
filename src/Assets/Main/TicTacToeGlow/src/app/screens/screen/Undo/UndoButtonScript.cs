/*
 * Gates the undo button behind a timed unlock: each frame Update reads the unlimited-undo
 * purchase, the shared undo timer and the undo-active flag from game state, then shows either the
 * unlocked button with a countdown or the locked background. Click counts and logs every press,
 * runs the given undo action while unlocked, and otherwise offers a rewarded video. The video
 * result only sets m_AdSucceed; the next Update turns it into a new timer and a popup, and the
 * player must click again to undo.
 */
using System;
using Assets.Main.Common.src;
using Assets.Main.src.app.components;
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.Main.TicTacToeGlow.src.app.screens.screen.LeaderboardScreen;
using Assets.Main.TicTacToeGlow.src.app.ui;
using Assets.Main.TicTacToeGlow.src.app.ui.Boosts;
using Assets.Main.TicTacToeGlow.src.game;
using Assets.Main.TicTacToeGlow.src.game.def;
using Assets.Main.TicTacToeGlow.src.game.view;
using Nordedor.Framework.Utils.Extensions;
using DG.Tweening;
using DigitalRubyShared;
using Nordedor.Framework.UnityComponents.Goals;
using Nordedor.Framework.Utils.Helpers;
using Nordedor.Framework.Utils.TimeManazment;
using UnityEngine;
using UnityEngine.UI;
using Assets.NordeDor.Unity.Framework;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.NordeDor.Unity.Framework.UI;

namespace Assets.Main.TicTacToeGlow.src.app.screens.screen.Undo
{
    public class UndoButtonScript : ButtonScript
    {
        public Text _TimerText;
        public GameObject _LockedBackground;
        public GameObject _Unlocked;

        /// <summary>
        /// Recomputed each frame by Update; Click sets it early on the very first press so that
        /// press can undo straight away.
        /// </summary>
        private bool m_unlocked;
        /// <summary>
        /// Written by the rewarded-video callback, then consumed and reset by Update.
        /// </summary>
        private bool m_AdSucceed;
        private int m_ClickedInCurrentSesion;

        private void Update()
        {
            if (GameModel.Instance._GameState.UnlimmitedUndoPurchased())
            {
                _TimerText.gameObject.Activate();
                _LockedBackground.gameObject.Deactivate();
                _Unlocked.gameObject.Activate();
                _TimerText.gameObject.Deactivate();
                m_unlocked = true;
                return;
            }
            if (TimeManager.Instance.IsExist(GameConstants.UNDO_BUTTON_TIMER_KEY))
            {
                TimerInfoVO tmerInfo = TimeManager.Instance.GetTimerInfo(GameConstants.UNDO_BUTTON_TIMER_KEY);
                // Locked only when the timer has run out and undo was activated; an expired timer
                // with the flag off still counts as unlocked.
                if (tmerInfo._IsExpired && GameModel.Instance._GameState._IsUndoActive)
                {
                    _TimerText.gameObject.Deactivate();
                    _LockedBackground.gameObject.Activate();
                    _Unlocked.gameObject.Deactivate();
                    m_unlocked = false;
                }
                else
                {
                    _TimerText.gameObject.Activate();
                    _LockedBackground.gameObject.Deactivate();
                    _Unlocked.gameObject.Activate();
                    m_unlocked = true;
                    _TimerText.text = DateTimeHelper.FormatTimeIntervalDigital(tmerInfo._ExpirateDateTime);
                }
            }
            else
            {
                _TimerText.gameObject.Activate();
                _LockedBackground.gameObject.Deactivate();
                _Unlocked.gameObject.Activate();
                _TimerText.gameObject.Deactivate();
                m_unlocked = true;
            }

            if (m_AdSucceed)
            {
                AnalyticsHelper.LogEvent("VideoAdd", "VideoViewed");
                // 420 matches the seven minutes that the popup text announces.
                TimeManager.Instance.CreateTimer(GameConstants.UNDO_BUTTON_TIMER_KEY, 420f);
                ScreenHolder.Instance.ShowScreen(ScreenIds.WatchVideoPopup, I2.Loc.ScriptLocalization.Get("Congratulations you unlocked 7 minutes of ulimited undo") + "!");
                m_AdSucceed = false;
            }
        }

        public void Click(Action undoMethod)
        {
            // The overall counter lives in saved statistics and the session counter only on this
            // component, so each press logs both.
            GameModel.Instance._GameState._Statistics._UndoCounter++;
            m_ClickedInCurrentSesion++;
            AnalyticsHelper.LogCount("Undo - Click", "OverallClicks", GameModel.Instance._GameState._Statistics._UndoCounter);
            AnalyticsHelper.LogCount("Undo - Click", "SessionClicks", m_ClickedInCurrentSesion);
            // First press ever: turns undo on, starts the timer with 300 and saves, so the timed
            // period begins with this click.
            if (!GameModel.Instance._GameState._IsUndoActive)
            {
                GameModel.Instance._GameState._IsUndoActive = true;
                m_unlocked = true;
                TimeManager.Instance.CreateTimer(GameConstants.UNDO_BUTTON_TIMER_KEY, 300f);
                GameModel.Instance.Save();
            }
            if (m_unlocked)
            {
                undoMethod();
                return;
            }

            // Reached only while locked; a failed or skipped video leaves m_AdSucceed false and
            // nothing else changes.
            if (AdsHelper.Instance.RewardedVideo.IsReady())
            {
                AdsHelper.Instance.RewardedVideo.Show(succes => { m_AdSucceed = succes; });
            }
            else
            {
                AnalyticsHelper.LogEvent("VideoAdd", "VideoNotLoaded");
                ScreenHolder.Instance.ShowScreen(ScreenIds.WatchVideoPopup, I2.Loc.ScriptLocalization.Get("Sorry no videos avaliable now") + ".");
            }

        }
    }
}
