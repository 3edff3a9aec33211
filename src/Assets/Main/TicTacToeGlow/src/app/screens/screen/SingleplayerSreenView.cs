/*
 * Single-player menu screen. Its two buttons fade to the custom single-player screen or the
 * campaign screen, and going back shows a basic interstitial ad before fading to the main menu.
 */
using Assets.Ads.Models.Enums;
using Assets.Main.src.app.components;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.NordeDor.Unity.Framework.Screen.engine.Base;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.TicTacToeGlow.src.app.screens.screen
{
	public class SingleplayerSreenView : FadeableScreenView
    {
        public Button _CampaignButton;
        public Button _CustomSingleplayerButton;

		protected override void Awake()
		{
			base.Awake();
		}

        protected void Start()
        {
            // Listeners are attached once in Start, so both buttons must already be assigned when
            // the screen starts.
            _CustomSingleplayerButton.onClick.AddListener(() => {

                FadeScreen(ScreenIds.CustomSinglePlayerScreen);
            });
            _CampaignButton.onClick.AddListener(() => {

                FadeScreen(ScreenIds.CampaignScreen);
                
            });
        }

		public override void Back()
		{
            AdsHelper.Instance.Interstitial.Show(InterestPosition.Basic);
            FadeScreen(ScreenIds.MainMenuScreen);
		}

        /// <summary>
        /// The init parameters are ignored; only the base initialisation runs.
        /// </summary>
        public override void Init(object[] initParams)
        {
            base.Init();
        }
    }
}
