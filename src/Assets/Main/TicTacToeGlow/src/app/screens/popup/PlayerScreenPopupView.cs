/*
 * Popup that shows the player profile by forwarding `Init` to `_PlayerPanel`, which reads
 * everything it needs from `GameModel`. Both login buttons log an analytics event when clicked.
 * The `_GoogleButon` button also starts platform authentication through `Social.localUser` and
 * stores the reported result in `_GoogleLoged`.
 */
using Assets.External_Assets.Utils;
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.NordeDor.Unity.Framework.Screen.engine.Base;
using I2.Loc;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

namespace Assets.Main.TicTacToeGlow.src.app.screens.popup
{
    public class PlayerScreenPopupView : BasePopupScreen
    {
        public Button _FacebookButton;
        public Button _GoogleButon;
        public PlayerScreenPanelScript _PlayerPanel;

        private void OnEnable()
        {
        }

        public void Awake()
        {
            base.Awake();
        }

        /// <summary>
        /// `initParams` is not read.
        /// </summary>
        public override void Init(object[] initParams)
        {
            _PlayerPanel.Init();
        }


        protected void Start()
        {
            // Either button may be left unassigned in the prefab; Unity's object-to-bool check
            // skips wiring a missing one.
            if (_FacebookButton)
            {
                _FacebookButton.onClick.AddListener(
                     delegate
                     {
                         AnalyticsHelper.LogEvent(
                           "Button - Click",
                           "Facebook Login Start",
                           string.Empty);
                     });
            }

            if (_GoogleButon)
            {
                _GoogleButon.onClick.AddListener(
               delegate
               {
                   AnalyticsHelper.LogEvent(
                     "Button - Click",
                     "Google Login Start",
                     string.Empty);
                   // The flag receives whatever result the callback reports, so a failed attempt
                   // stores false.
                   Social.localUser.Authenticate(
                   (bool sucess) =>
                   {
                       GameModel.Instance._GameState._GoogleLoged = sucess;
                       AnalyticsHelper.LogEvent(
                         "Button - Click",
                         "Google Login Sucess",
                         string.Empty);
                   });
               });
            }
        }
    }
}
