/*
 * Campaign screen that wires the options, custom game and back buttons once in Start. Back shows a
 * basic interstitial and then fades to the chess main menu.
 */
using Assets.Main.GlowChess.src.game.Models;
using Assets.Main.src.app.components;
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.NordeDor.Unity.Framework.Screen.engine.Base;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Assets.Ads.Models.Enums;

namespace Assets.Main.GlowChess.src.ui.Screen
{
    public class ChessCampaingScreenView : FadeableScreenView
    {
        public Button _OptionButton;
        public Button _BackButton;
        public Button _CustomButton;
        protected void Start()
        {
            _OptionButton.onClick.AddListener(() => { ScreenHolder.Instance.ShowScreen(ScreenIds.OptionsPopup); });
            _CustomButton.onClick.AddListener(() => { FadeScreen(ScreenIds.GlowChess.CustomChessSingleplayerScreen); });
            _BackButton.onClick.AddListener(Back);
        }

        public override void Init(object[] initParams)
        {
            base.Init(initParams);
        }
        
        public override void Back()
        {
            // The ad is requested before the fade starts, on every back press.
            AdsHelper.Instance.Interstitial.Show(InterestPosition.Basic);
            FadeScreen(ScreenIds.GlowChess.ChessMainMenuScreen);
        }
    }
}
