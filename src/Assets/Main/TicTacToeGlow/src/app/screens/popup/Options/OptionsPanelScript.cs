/*
 * Runs the in-screen options corner: a button that opens and closes an animated popup, one audio
 * button that switches music and sound together, and shortcuts to the shop and to the current
 * screen's Back. The audio-disabled overlay is shown whenever music or sound is off. It reads and
 * writes the same GameModel.Instance._GameState flags that OptionScript uses, then pushes them to
 * SoundModel.
 */
using System;
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.Main.TicTacToeGlow.src.app.screens.screen.LeaderboardScreen;
using Nordedor.Framework.UnityComponents.Goals;
using Nordedor.Framework.UnityComponents.Utils;
using Nordedor.Framework.Utils.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.TicTacToeGlow.src.app.screens.popup.Options
{
    public class OptionsPanelScript : MonoBehaviour
    {
        public Animator _PopupAnimator;
        public Image _OptionsImage;
        public Image _AudioDisabled;
        public Button _LeaderboardButton;

        private void Start()
        {
            // The overlay is hidden only when both music and sound are enabled. If either one is
            // off, the panel shows as muted.
            _AudioDisabled.gameObject.SetActive(!(GameModel.Instance._GameState.IsMusicEnabled &&
                                                  GameModel.Instance._GameState.IsSoundEnabled));
            _OptionsImage.sprite = DynamicSpritesHolder._Instance._OptionsButton;
        }

        /// <summary>
        /// Resets the animator's "opened" flag and scales the popup to zero on x and y, so the
        /// popup shows closed the next time the panel is enabled.
        /// </summary>
        private void OnDisable()
        {
            _PopupAnimator.SetBool("opened", false);
            _PopupAnimator.gameObject.transform.localScale = new Vector3(0f, 0f, 1f);
        }

        public void OptionsClick()
        {
            _PopupAnimator.SetBool("opened", !_PopupAnimator.GetBool("opened"));
        }

        /// <summary>
        /// Treats audio as one switch. If both are on, both are turned off. Otherwise both are
        /// turned on, so with music on and sound off, a click enables both.
        /// </summary>
        public void AudioClick()
        {
            if (GameModel.Instance._GameState.IsMusicEnabled && GameModel.Instance._GameState.IsSoundEnabled)
            {
                GameModel.Instance._GameState.IsMusicEnabled = false;
                GameModel.Instance._GameState.IsSoundEnabled = false;
                _AudioDisabled.gameObject.Activate();
            }
            else
            {
                GameModel.Instance._GameState.IsMusicEnabled = true;
                GameModel.Instance._GameState.IsSoundEnabled = true;
                _AudioDisabled.gameObject.Deactivate();
            }

            // The new flags go to SoundModel after both are set, so the audio output matches the
            // state the overlay now shows.
            SoundModel.Instance.SetIsSoundEnabled(GameModel.Instance._GameState.IsSoundEnabled);
            SoundModel.Instance.SetIsMusicEnabled(GameModel.Instance._GameState.IsMusicEnabled);
        }

        public void ShopClick()
        {

            Assets.NordeDor.Unity.Framework.Screen.engine.ScreenHolder.Instance.ShowScreen(Assets.NordeDor.Unity.Framework.Screen.engine.ScreenIds.ShopPopup, Array.Empty<object>());
        }

        public void BackClick()

        {
            // Sends back to whatever screen is current in ScreenHolder, through its ScreenView
            // component.
            Assets.NordeDor.Unity.Framework.Screen.engine.ScreenHolder.Instance._CurrentScreenItem._Screen
                .GetComponent<Assets.NordeDor.Unity.Framework.Screen.engine.ScreenView>().Back();
        }
    }
}
