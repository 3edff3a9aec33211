/*
 * Rate-us popup with three buttons. Each one reports the player's choice to `RateUsMediator`, logs
 * an analytics event and then closes the topmost popup through `ScreenHolder`. The rate button
 * also opens the app's store page before closing.
 */
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.NordeDor.Unity.Framework.Screen.engine.Base;
using DG.Tweening;
using Nordedor.Framework.Utils;
using Nordedor.Framework.Utils.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.TicTacToeGlow.src.app.screens.popup
{
    public class RateUsPopupView : BasePopupScreen
    {
        public Button CloseButton;
        public Button RateButton;
        public Button LaterButton;

        /// <summary>
        /// `base.Awake` runs first, then the listeners are attached once, before the popup is first
        /// shown.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            CloseButton.onClick.AddListener(CloseButtonClick);
            RateButton.onClick.AddListener(RateButtonClick);
            LaterButton.onClick.AddListener(LaterButtonClick);
        }

        private void LaterButtonClick()
        {
            RateUsMediator.Instance.LaterClicked();
            AnalyticsHelper.LogEvent(
                    "Button - Click",
                    "RateUs - LaterButton",
                    string.Empty);
            ScreenHolder.Instance.CloseLastPopup();
        }

        private void RateButtonClick()
        {
            RateUsMediator.Instance.RateClicked();
            AnalyticsHelper.LogEvent(
                   "Button - Click",
                   "RateUs - RateButton",
                   string.Empty);
            // Opens the store listing outside the app; the popup still closes right after.
            Application
                .OpenURL(
                    "https://play.google.com/store/apps/details?id=com.mellenor.tictactoe");
            ScreenHolder.Instance.CloseLastPopup();
        }

        /// <summary>
        /// Closing with this button tells the mediator the player chose "never", which is a
        /// different answer from "later".
        /// </summary>
        public void CloseButtonClick()
        {
            RateUsMediator.Instance.NeverClicked();
            AnalyticsHelper.LogEvent(
                   "Button - Click",
                   "RateUs - CloseButton",
                   string.Empty);

            ScreenHolder.Instance.CloseLastPopup();
        }

        public override void Init(object[] initParams)
        {
            base.Init();
        }
    }
}
