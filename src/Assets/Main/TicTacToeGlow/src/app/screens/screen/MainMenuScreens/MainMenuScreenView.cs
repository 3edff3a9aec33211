/*
 * Main menu screen: each of the three buttons logs an analytics click event and fades to the
 * campaign, single-player or multiplayer screen, and Back shows an exit interstitial and then
 * loads the "SelectGameScene" scene.
 */
using Assets.Ads.Models.Enums;
using Assets.Main.src.app.components;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.NordeDor.Unity.Framework.Screen.engine.Base;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Assets.Main.TicTacToeGlow.src.app.screens.screen.MainMenuScreens
{
    public class MainMenuScreenView : FadeableScreenView
    {
        public Button _CampaignButton;
        public Button _SinglePlayerButton;
        public Button _MultiplayerButton;

        /// <summary>
        /// The listeners are added here rather than in Init, so they are registered once per
        /// component and not again each time the screen is shown.
        /// </summary>
        protected void Start()
        {
            _CampaignButton.onClick.AddListener(() =>
            {
                AnalyticsHelper.LogEvent("Button - Click", "Campaign Click", string.Empty);
                FadeScreen(ScreenIds.GetCampaingScreen());
            });
            _SinglePlayerButton.onClick.AddListener(() =>
            {
                AnalyticsHelper.LogEvent("Button - Click", "Single Player Click", string.Empty);
                FadeScreen(ScreenIds.SinglePlayerScreen);
            });
            _MultiplayerButton.onClick.AddListener(() =>
            {
                AnalyticsHelper.LogEvent("Button - Click", "Multiplayer Click", string.Empty);
                FadeScreen(ScreenIds.MultiplayerScreen);
            });
        }

        public override void Back()
        {
            // The interstitial is requested before the scene load, which tears down this screen.
            AdsHelper.Instance.Interstitial.Show(InterestPosition.ExitGame);
            SceneManager.LoadScene("SelectGameScene");
        }

        /// <summary>
        /// The parameters passed in are not used: the base is called with none.
        /// </summary>
        public override void Init(object[] initParams)
        {
            base.Init();
        }
    }
}
