/*
 * Main menu of the line game. It clears its fade overlay when it starts or is re-enabled, and it
 * marks the game as promoted in the saved state. Its buttons lead to scene loads, ScreenHolder
 * fades, analytics events and the remove-ads purchase. Back shows an ExitGame interstitial before
 * loading the game-select scene.
 */
using Assets.External_Assets.Utils;
using Assets.Main.src.app.components;
using Assets.Main.TicTacToeGlow.src.app;
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.Main.TicTacToeGlow.src.game.leaderboard;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.NordeDor.Unity.Framework.Screen.engine.Base;
using Nordedor.Framework.Utils.Extensions;
using UnityEngine;
using UnityEngine.Purchasing;

namespace Assets.Main.Draw_Lines_Extra.Scripts.UI.Screen
{
    public class SuperLinesMainMenuScreenView : FadeableScreenView
    {
        /// <summary>
        /// Fade overlay: FadeOut clears it when the menu is shown, and FadeIn runs just before the
        /// Missions scene loads.
        /// </summary>
        public FadeScript _FadeScript;

        public override void Init(params object[] initParams)
        {
            // initParams are not passed on, so base.Init receives no arguments.
            base.Init();

            _FadeScript.FadeOut();

            // Every Init sets these three flags and then saves. Entering this menu therefore marks
            // the promo as clicked and the exit promo as shown, and turns forced onboarding off.
            GameModel.Instance._GameState._SuperLinesGameState._PromoClicked = true;
            GameModel.Instance._GameState._SuperLinesGameState._ExitPromoDiplayed = true;
            GameModel.Instance._GameState._SuperLinesGameState._ForceOnboarding = false;           
            GameModel.Instance.Save();           
        }

        private void OnEnable()
        {
            // Repeats the fade-out whenever the object is re-enabled, not only when Init runs.
            _FadeScript.FadeOut();
        }

        public override void Back()
        {
            AdsHelper.Instance.Interstitial.Show(Ads.Models.Enums.InterestPosition.ExitGame);    
            UnityEngine.SceneManagement.SceneManager.LoadScene("SelectGameScene");
        }

        public void PlayClick()
        {
            _FadeScript.FadeIn();
            UnityEngine.SceneManagement.SceneManager.LoadScene("Missions");
        }

        public void LeaderboardClick()
        {
            // HasLeaderboradScore is checked twice, once for the analytics name and once for the
            // target screen. When it is false, both pick the play-some-games screen.
            AnalyticsHelper.LogUniqueEvent(!LeaderboardHelper.HasLeaderboradScore() ? "Play Some Games Screen" : "Leadeboard Screen");
            ScreenHolder.Instance.FadeScreen(!LeaderboardHelper.HasLeaderboradScore() ? ScreenIds.PlaySomeGamesScreen : ScreenIds.LeaderboardScreen, ScreenIds.SuperLinesMainMenuScreen, true);
        }

        public void HowToClick()
        {
            ScreenHolder.Instance.FadeScreen(ScreenIds.SuperLinesHowToScreen);
        }

        public void ShopClick()
        {
            AnalyticsHelper.LogEvent("Button - Click", "Shop", "MainScreen Bottom");
            ScreenHolder.Instance.FadeScreen(ScreenIds.ShopScreen, ScreenIds.SuperLinesMainMenuScreen);
        }
        
        public void NoAdsClick()
        {            
            AnalyticsHelper.LogEvent("Button - Click", "No Ads", string.Empty);
            // The click is logged, with an empty label, before the remove-ads purchase starts
            // through Purchaser.
            Purchaser.Instance.BuyRemoveAds();
        }
    }
}
