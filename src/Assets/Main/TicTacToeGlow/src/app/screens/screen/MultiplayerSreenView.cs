/*
 * Multiplayer mode menu. Each of the three buttons logs two analytics events and then fades to the
 * local, Bluetooth or online lobby screen. Back shows an interstitial ad and returns to the main
 * menu.
 */
using Assets.Ads.Models.Enums;
using Assets.Main.src.app.components;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.NordeDor.Unity.Framework.Screen.engine.Base;

using UnityEngine.UI;

namespace Assets.Main.TicTacToeGlow.src.app.screens.screen
{
    public class MultiplayerSreenView : FadeableScreenView
    {
        public Button _PlayWithHuman;
        public Button _Online;
        public Button _CreateBluetoothGameButton;
        
        protected void Start()
        {
            _PlayWithHuman.onClick.AddListener(delegate
            {
                AnalyticsHelper.LogEvent("Button - Click", "Play With Human Click", string.Empty);
                AnalyticsHelper.LogEvent("Multiplayer", "Local Click", string.Empty);
                FadeScreen(ScreenIds.PlayWithHumanScreen);
            });
            
            _CreateBluetoothGameButton.onClick.AddListener(delegate
            {
                AnalyticsHelper.LogEvent("Button - Click", "Bluetooth Click", string.Empty);
                AnalyticsHelper.LogEvent("Multiplayer", "Bluetooth Click", string.Empty);
                FadeScreen(ScreenIds.BluetoothMultiplayerLobyScreen);
            });
            
            _Online.onClick.AddListener(delegate
            {
                AnalyticsHelper.LogEvent("Button - Click", "Online Click", string.Empty);
                AnalyticsHelper.LogEvent("Multiplayer", "Online Click", string.Empty);
                FadeScreen(ScreenIds.MultiplayerLobyScreen);
            });
        }

        public override void Back()
        {
            AdsHelper.Instance.Interstitial.Show(InterestPosition.Basic);
            FadeScreen(ScreenIds.MainMenuScreen);
        }

        /// <summary>
        /// Init ignores its parameters and runs only the base initialization.
        /// </summary>
        public override void Init(object[] initParams)
        {
            base.Init();
        }
    }
}
