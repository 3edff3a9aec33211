/*
 * Popup that asks the player to update the app. Awake connects both buttons. Init requests a
 * translation of the server's update message from English into the current language and shows the
 * result when the callback arrives. FadeIn grows the panel from zero to full scale at the centre.
 * The update button opens the store page and then closes the popup; the close button only closes
 * it.
 */
using Assets.Main.TicTacToeGlow.src.game.def;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.NordeDor.Unity.Framework.Screen.engine.Base;
using DG.Tweening;
using Nordedor.Framework.UnityComponents.Goals;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.TicTacToeGlow.src.app.screens.popup
{
    public class UpdateVersionPopupView : BasePopupScreen
    {
        public Button CloseButton;
        public Button UpdateButton;

        public Text _UpdateMessage;

        protected override void Awake()
        {
            base.Awake();

            // Listeners are attached once in Awake, so reopening the same instance does not add
            // them again.
            CloseButton.onClick.AddListener(CloseButtonClick);
            UpdateButton.onClick.AddListener(UpdateButtonClick);
        }

        private void UpdateButtonClick()
        {
            // The event label is built from a fixed prefix plus the field name, giving "Update
            // Version - UpdateButton".
            AnalyticsHelper.LogEvent("Button - Click", "Update Version" + " - " +
                                                        nameof(UpdateButton), string.Empty);
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.mellenor.tictactoe");
            ScreenHolder.Instance.CloseLastPopup();
        }

        public void CloseButtonClick()
        {
            AnalyticsHelper.LogEvent("Button - Click", "Update Version" + " - " +
                                                       nameof(CloseButton), string.Empty);
            ScreenHolder.Instance.CloseLastPopup();
        }

        public override void Init(object[] initParams)
        {
            base.Init();
            // The translation is asynchronous: the message text keeps its earlier content until
            // OnTranslationReady sets it.
            I2.Loc.GoogleTranslation.Translate(ServerModel.Instance.CurrentServerConfig.UpdateMessage, "en",
                I2.Loc.LocalizationManager.CurrentLanguageCode, OnTranslationReady);
        }

        public void OnTranslationReady(string result)
        {
            _UpdateMessage.text = result;
        }

        public override void FadeIn()
        {
            // The panel is placed at the centre and set to zero scale before the tween, so each
            // fade starts from nothing.
            _Panel.transform.localPosition = new Vector3(0, 0);
            _Panel.transform.localScale = new Vector3(0, 0);
            // Scales up to full size over GameConstants.FADE_IN_TIME, using the ease set up in the
            // base popup.
            _Panel.transform.DOScale(new Vector3(1, 1), GameConstants.FADE_IN_TIME)
                .SetEase(resolveEase(_FadeInEase)).OnComplete(FadeInComplete);
        }


        private void FadeInComplete()
        {
        }
    }
}
