/*
 * Drives one entry of a game selection hub. Init fills in the caption and icon from a
 * GameDefinition, and ItemClick records that game as current and opens its scene. Showing and
 * hiding the content runs through Animator parameters, and ShowProgress swaps the play button for
 * a progress bar.
 */
using Assets.Main.TicTacToeGlow.src.app.model;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using UnityEngine.SceneManagement;
using Nordedor.Framework;
using Assets.NordeDor.Unity.Framework.Screen.engine.Base;
using Nordedor.Framework.Utils.Extensions;
using Assets.Main.Common.src.MonoBehaviours;

namespace Nordedor.Framework.UnityComponents.Goals
{
    public class GameHubItem : MonoBehaviour
    {
        public Transform _ContentPanel;
        public Animator _ContentAnimator;
        public Image _IconImage;
        public Text _CaptionText;
        public Button _PlayButton;
        public FillBar _ProgressBar;
        public GameDefinition _Game;

        public void Init(GameDefinition game)
        {
            _Game = game;
            _CaptionText.text = GetGameCaption(game);
            _IconImage.sprite = DynamicSpritesHolder._Instance.GetGameIcon(game._Id);
        }
        /// <summary>
        /// Relies on _Game, which is set by Init or assigned in the inspector.
        /// </summary>
        public void ItemClick()
        {
            GameModel.Instance._GameState._CurrentGameId = _Game._Id;
            // The id is saved before the scene loads so the chosen game is kept; HueThemeFader
            // reads this same field when it picks a theme.
            GameModel.Instance.Save();
            ScreenHolder.Instance._CurrentScreenItem._Screen.GetComponent<FadeableScreenView>().FadeOut(null);
            // Single mode unloads the scenes that are open once the game scene has loaded.
            SceneManager.LoadSceneAsync(_Game._Scene, LoadSceneMode.Single);
        }

        public void AnimateShowContent(int animation = -1)
        {
            // -1 means a random choice. Random.Range with integers excludes its upper bound, so
            // the show type is 0, 1, 2 or 3.
            if (animation == -1)
                animation = UnityEngine.Random.Range(0, 4);
            _ContentAnimator.SetInteger("showType", animation);
            _ContentAnimator.SetTrigger("show");

        }
        public void ShowContent()
        {
            // Always uses show type 0, unlike the random choice available in AnimateShowContent.
            _ContentAnimator.SetInteger("showType", 0);
            _ContentAnimator.SetTrigger("show");
        }

        public void HideContent()
        {
            _ContentAnimator.SetTrigger("hide");
        }
        public void ShowProgress(int progres, int maxValue)
        {
            _ProgressBar.gameObject.Activate();
            _PlayButton.gameObject.Deactivate();
            _ProgressBar.SetFill(progres, maxValue, true);
        }
        private string GetGameCaption(GameDefinition game)
        {
            return game._Name;
        }
    }
}
