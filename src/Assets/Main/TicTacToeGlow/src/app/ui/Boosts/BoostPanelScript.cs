/*
 * Owns the row of boost buttons: AddBoost creates at most one BoostButtonScript per BoostType
 * inside the layout group and keeps it in _Boosts, and every other call looks buttons up there by
 * type, doing nothing when the type is absent. FocusBosts and UnfocusBoosts switch between a
 * focused layout (inspector hidden, rewind and blackout glowing, wider spacing, faded-in
 * background, optional countdown) and the normal one. The countdown timer pauses and resumes with
 * this component's enable state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Main.TicTacToeGlow.src.app.model;
using DG.Tweening;
using Nordedor.Framework.Utils.Extensions;
using Nordedor.Framework.Utils.Helpers;
using Nordedor.Framework.Utils.TimeManazment;
using Nordedor.Framework.UnityComponents.Goals;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Nordedor.Framework;
using uRandom = UnityEngine.Random;
using Assets.Main.TicTacToeGlow.src.game;
using Assets.Main.TicTacToeGlow.src.game.def;
using Assets.Main.TicTacToeGlow.src.game.view;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.NordeDor.Unity.Framework.UI;

namespace Assets.Main.TicTacToeGlow.src.app.ui.Boosts
{
    public class BoostPanelScript : MonoBehaviour
    {
        public GameObject _ButtonPrefab;
        public HorizontalLayoutGroup _BoostPanelContent;
        public GameObject _CountDownPanel;
        public CountdownTimerScript _CountdownTimer;
        public DynamicMaterial _Background;

        public List<BoostButtonScript> _Boosts = new List<BoostButtonScript>();
        private GameObject m_emptyFillerGO;
        /// <summary>
        /// Copied into each button only when AddBoost creates it, so SetShopBackScreen must come
        /// before the buttons are added.
        /// </summary>
        private ScreenItem m_backFromShopScreen;

        public float _Spacing
        {
            get { return _BoostPanelContent.spacing; }
            set { _BoostPanelContent.spacing = value; }
        }

        public void SetShopBackScreen(ScreenItem screen)
        {
            m_backFromShopScreen = screen;
        }

        public GameObject AddBoost(BoostType boost, UnityEngine.Events.UnityAction boostActionMethod, Func<bool> condition = null, Vector3? scale = null)
        {
            // Adding an existing type reuses its button: the use count is refreshed and a non-null
            // action replaces the old one, but the condition, scale and sprites set at creation
            // stay.
            BoostButtonScript boostScript = _Boosts.FirstOrDefault(x => x._BoostType == boost);
            if (boostScript == null)
            {
                boostScript = Instantiate(_ButtonPrefab, _BoostPanelContent.transform).GetComponent<BoostButtonScript>();
                // Forces z to 0 after parenting under the layout group, keeping x and y.
                boostScript.transform.localPosition = new Vector3(boostScript.transform.localPosition.x, boostScript.transform.localPosition.y, 0);
                boostScript.transform.localScale = (scale == null) ? Vector3.one : scale.Value;
                boostScript._BackFromShopScreen = m_backFromShopScreen;
                boostScript._BoostType = boost;
                boostScript.SetBoostSprites(DynamicSpritesHolder._Instance.GetBoostSprite(boost, false)
                                    , DynamicSpritesHolder._Instance.GetBoostSprite(boost, true));

                boostScript._ButtonConditionEvent = condition;
                AddAnimationEffectAndSound(boostScript);

                _Boosts.Add(boostScript);
            }
                
            // Runs for new and reused buttons alike, so re-adding resyncs the displayed count with
            // saved state.
            boostScript._RemainingUses = GameModel.Instance._GameState._TicTacToeGameState._Boosts[boost];

            if (boostActionMethod != null)
            {
                boostScript._ButtonEvent = boostActionMethod;
            }
            return boostScript.gameObject;
        }

        public void OnEnable()
        {
            _CountdownTimer.Resume();
        }

        public void OnDisable()
        {
            _CountdownTimer.Pause();
        }

        public void HideBoost(BoostType boost)
        {
            BoostButtonScript boostScript = _Boosts.FirstOrDefault(x => x._BoostType == boost);
            if (boostScript != null)
            {
                boostScript.gameObject.Deactivate();
            }
        }

        public void ShowBoost(BoostType boost)
        {
            BoostButtonScript boostScript = _Boosts.FirstOrDefault(x => x._BoostType == boost);
            if (boostScript != null)
            {
                boostScript.gameObject.Activate();
            }
        }

        public void HighlightBoost(BoostType boost)
        {
            BoostButtonScript boostScript = _Boosts.FirstOrDefault(x => x._BoostType == boost);
            if (boostScript != null)
            {
                boostScript._GlowImage.gameObject.Activate();
            }
        }
        public void UnHighlightBoost(BoostType boost)
        {
            BoostButtonScript boostScript = _Boosts.FirstOrDefault(x => x._BoostType == boost);
            if (boostScript != null)
            {
                boostScript._GlowImage.gameObject.Deactivate();
            }
        }

        /// <summary>
        /// Only sets each button's flag, so clicks are ignored while the buttons stay visible.
        /// </summary>
        public void Disable()
        {
            _Boosts.ForEach(x => x.Disable());
        }

        public void Enable()
        {
            _Boosts.ForEach(x => x.Enable());
        }

        public void UnfocusBoosts()
        {
            ShowBoost(BoostType.Inspector);
            UnHighlightBoost(BoostType.Rewind);
            UnHighlightBoost(BoostType.BlackOut);
            // 30 is the normal gap between buttons, and FocusBosts widens it to 150.
            _Spacing = 30f;
            _Background.DOFade(0, 0.4f);
            StopCountdown();
            if (m_emptyFillerGO != null)
            {
                Destroy(m_emptyFillerGO);
                m_emptyFillerGO = null;
            }
        }

        public void FocusBosts(int countdown, System.Action countdownCallback = null)
        {
            HideBoost(BoostType.Inspector);
            _Spacing = 150f;
            HighlightBoost(BoostType.Rewind);
            HighlightBoost(BoostType.BlackOut);
            // A positive count goes through SetCountdown; zero or less shows the countdown panel
            // without starting the timer or ever calling the callback.
            if (countdown > 0)
            {
                SetCountdown(countdown, countdownCallback);
            }
            else
            {
                _CountDownPanel.gameObject.Activate();
            }
            _Background.DOFade(1, 0.4f);
        }

        public void SetCountdown(int seconds, System.Action callback = null)
        {
            // Only counts above 1 use the visible timer: 5 shows the panel, adds 5 seconds with
            // the callback and starts it, while 1 hides the panel and hands the callback to
            // TimeoutSingleton with a delay of 1.
            if (seconds > 1)
            {
                _CountDownPanel.gameObject.Activate();
                _CountdownTimer.AddSeconds(seconds).AddCallback(callback).TimerStart();
            }
            else
            {
                _CountDownPanel.gameObject.Deactivate();
                if (callback != null)
                {
                    TimeoutSingleton.Add(seconds, callback);
                }
            }
        }

        public void StopCountdown()
        {
            _CountDownPanel.gameObject.Deactivate();
            _CountdownTimer.TimerStop();
        }

        /// <summary>
        /// Returns null when no button of that type was added.
        /// </summary>
        public BoostButtonScript GetBoostGraphic(BoostType boost)
        {
            return _Boosts.FirstOrDefault(x => x._BoostType == boost);
        }

        /// <summary>
        /// Starts an endless idle animation chosen by the button's type; types without a case get
        /// none.
        /// </summary>
        public void AddAnimationEffectAndSound(BoostButtonScript button)
        {
            switch (button._BoostType)
            {
                case BoostType.Rewind:
                    // Loop of 4 seconds: wait 1, shake the icon 10 units along x for 1, then wait
                    // 2.
                    DOTween.Sequence().
                        AppendInterval(1f)
                        .Append(button._BoostIcon.transform.DOShakePosition(1, new Vector3(10, 0)))
                        .AppendInterval(2f).SetLoops(-1);
                    break;

                case BoostType.Inspector:
                    // A copy of the icon, parented to the button, becomes an overlay that fills
                    // from the top with the inspector close sprite, starting empty.
                    Image countDownImage = Instantiate(button._BoostIcon, button.transform);
                    countDownImage.transform.localScale = Vector3.one;
                    Image circleCountdown = countDownImage.GetComponent<Image>();
                    circleCountdown.sprite = DynamicSpritesHolder._Instance.GetInspectorCloseSprite();
                    circleCountdown.type = Image.Type.Filled;
                    circleCountdown.fillMethod = UnityEngine.UI.Image.FillMethod.Vertical;
                    circleCountdown.fillOrigin = (int)Image.OriginVertical.Top;
                    circleCountdown.fillAmount = 0;
                    // Double blink every 5.5 seconds: wait 1, fill and empty twice in .2 steps
                    // with .2 holds and a .3 gap between, then wait 3 (1 + six × .2 + .3 + 3 =
                    // 5.5).
                    DOTween.Sequence()
                           .AppendInterval(1f)
                           .Append(circleCountdown.DOFillAmount(1, .2f))
                           .AppendInterval(.2f)
                           .Append(circleCountdown.DOFillAmount(0, .2f))
                           .AppendInterval(.3f)
                           .Append(circleCountdown.DOFillAmount(1, .2f))
                           .AppendInterval(.2f)
                           .Append(circleCountdown.DOFillAmount(0, .2f))
                           .AppendInterval(3f).SetLoops(-1);
                    break;

                case BoostType.BlackOut:
                    // Blackout gets a ScaleComponent set to rotate at speed 5 instead of a tween.
                    ScaleComponent scale = button._BoostIcon.gameObject.AddComponent<ScaleComponent>();
                    scale._rotationSpeed = 5;
                    scale.animateRotation = true;
                    break;
            }
        }
    }
}
