/*
 * Runs a daily bonus wheel popup. Start hands the wheel a fixed table of boost rewards keyed by
 * wheel id. When the wheel reports the id it stopped on, SpinCompleted adds those boosts to the
 * saved game state, shows them as icons in a growing win panel, locks the wheel, starts a 24-hour
 * timer and advances the consecutive-days streak. Init resets the streak when a day was skipped or
 * the streak passed five, and it hides the panel and unlocks the wheel. The tagged daily bonus
 * button stays hidden while the popup is open, and DoneButtonClick either destroys it after a win
 * or shows it again.
 */
using System.Collections.Generic;
using Nordedor.Framework.Core.Serialization;
using Nordedor.Framework.UnityComponents.Goals;
using Nordedor.Framework.UnityComponents.Utils;
using Nordedor.Framework.Utils.Extensions;
using Nordedor.Framework.Utils.TimeManazment;
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.Main.src.app.screens.kolesoStastia;
using Assets.Main.TicTacToeGlow.src.game.def;
using Assets.Main.TicTacToeGlow.src.app.ui.Boosts;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.NordeDor.Unity.Framework.Screen.engine.Base;
using DG.Tweening;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Assets.Main.Common.src.MonoBehaviours;

namespace Assets.Main.TicTacToeGlow.src.app.screens.popup
{
    public class BonusWheelPopupScript : BasePopupScreen
    {
        public WheelEngine _Wheel;
        /// <summary>
        /// Maps each wheel id to the boosts it awards; ids 10 to 12 award two boosts each. It is
        /// filled in Start, so it is null before Start runs.
        /// </summary>
        public Dictionary<int, List<BoostBonus>> _Bonuses;
        public GameObject _WinPanel;
        public Text _ConsecutiveDaysLabel;
        public Transform _BoostWinIconPanel;
        
        [HideInInspector]
        public GameObject _DailyBonusButton;

        public BoostButtonScript _BoostButtonPrefab;
        public CumulativeBonusPanelScript _CumulativeBonus;

        /// <summary>
        /// True until a spin pays out. It is copied onto the wheel's Button, and DoneButtonClick
        /// reads it to decide whether the daily bonus button is removed or restored.
        /// </summary>
        private bool m_interactable;
        
        public void Start()
        {
            _Bonuses = new Dictionary<int, List<BoostBonus>>
            {
                {1,new List<BoostBonus>{new BoostBonus{Id = 1, _BoostBoostType = BoostType.Rewind, Value = 1}}},
                {2,new List<BoostBonus>{new BoostBonus{Id = 1, _BoostBoostType = BoostType.Rewind, Value = 2}}},
                {3,new List<BoostBonus>{new BoostBonus{Id = 1, _BoostBoostType = BoostType.Rewind, Value = 3}}},
                {4,new List<BoostBonus>{new BoostBonus{Id = 1, _BoostBoostType = BoostType.Inspector, Value = 1}}},
                {5,new List<BoostBonus>{new BoostBonus{Id = 1, _BoostBoostType = BoostType.Inspector, Value = 2}}},
                {6,new List<BoostBonus>{new BoostBonus{Id = 1, _BoostBoostType = BoostType.Inspector, Value = 3}}},
                {7,new List<BoostBonus>{new BoostBonus{Id = 1, _BoostBoostType = BoostType.BlackOut, Value = 1}}},
                {8,new List<BoostBonus>{new BoostBonus{Id = 1, _BoostBoostType = BoostType.Inspector, Value = 2}}},
                {9,new List<BoostBonus>{new BoostBonus{Id = 1, _BoostBoostType = BoostType.Inspector, Value = 3}}},
                {10,new List<BoostBonus>{
                    new BoostBonus{Id = 1, _BoostBoostType = BoostType.Inspector, Value = 1},
                    new BoostBonus{Id = 2, _BoostBoostType = BoostType.Rewind, Value = 1}
                }},
                {11,new List<BoostBonus>
                {
                    new BoostBonus{Id = 1, _BoostBoostType = BoostType.BlackOut, Value = 1},
                    new BoostBonus{Id = 2, _BoostBoostType = BoostType.Rewind, Value = 1}
                }},
                {12,new List<BoostBonus>
                {
                    new BoostBonus{Id = 1, _BoostBoostType = BoostType.BlackOut, Value = 3},
                    new BoostBonus{Id = 2, _BoostBoostType = BoostType.Inspector, Value = 2}
                }},
            };
            // Only the keys reach the wheel, so the id passed back to SpinCompleted must be one of
            // 1 to 12, or the dictionary lookup there throws KeyNotFoundException.
            _Wheel.SetIds(_Bonuses.Select(x => x.Key).ToList());
            _Wheel._SIGNAL_COMPLETED.AddListener(SpinCompleted);
        }

        private void OnEnable()
        {
            // The button lives outside this popup, so it is found by tag on every enable; if no
            // object has the tag, nothing is hidden.
            _DailyBonusButton = GameObject.FindGameObjectWithTag("DailyBonus");
            
            if(_DailyBonusButton != null)
                _DailyBonusButton.Deactivate();
        }

        public override void Init(object[] initParams)
        {
            base.Init(initParams);
            // Starts the win panel at zero scale so the tween in SpinCompleted can grow it to full
            // size.
            _WinPanel.transform.localScale = Vector3.zero;
            m_interactable = true;
            _Wheel.GetComponent<Button>().interactable = m_interactable;

            // Counts whole UTC calendar days since the last pickup. A pickup yesterday gives 1 and
            // keeps the streak; one two days ago gives 2 and resets it.
            var day = (DateTime.UtcNow.Date - GameModel.Instance._GameState._DailyBonusState._LastPickup.Date).Days;
            // Also resets once the streak exceeds five. A sixth straight pickup leaves 6 in the
            // state, and the next Init drops it to 0.
            if (day >= 2 || GameModel.Instance._GameState._DailyBonusState._ConsecutiveDaysPicked > 5)
            {
                GameModel.Instance._GameState._DailyBonusState._ConsecutiveDaysPicked = 0;
                GameModel.Instance.Save();
            }
            
            
            _ConsecutiveDaysLabel.text = GameModel.Instance._GameState._DailyBonusState._ConsecutiveDaysPicked.ToString();
            _CumulativeBonus.SetBonusDays(GameModel.Instance._GameState._DailyBonusState._ConsecutiveDaysPicked);
        }
        
        public void SpinCompleted(int index)
        {
            var bonus = _Bonuses[index];
            if (bonus != null && bonus.Any())
            {
                for (int i = 0; i < bonus.Count; i++)
                {
                    BoostBonus boostBonus = bonus[i];
                    Log.Debug("Add " + boostBonus._BoostBoostType + " +" + boostBonus.Value);
                    GameModel.Instance._GameState._TicTacToeGameState._Boosts[boostBonus._BoostBoostType] += boostBonus.Value;
                    GameObject boostIcon = GetBoostIcon(boostBonus._BoostBoostType, boostBonus.Value);
                    boostIcon.transform.SetParent(_BoostWinIconPanel);
                    // Puts a "+" only between icons, so two boosts show as icon, +, icon.
                    if (i != bonus.Count - 1)
                    {
                        CreateSeperator().transform.SetParent(_BoostWinIconPanel);
                    }
                }
            
                _WinPanel.transform.DOScale(Vector3.one, 0.5f);
                // Blocks further spins until Init runs again.
                m_interactable = false;
                _Wheel.GetComponent<Button>().interactable = m_interactable;
                // 86400 seconds is 24 hours.
                TimeManager.Instance.CreateTimer(GameConstants.DAILY_BONUS_TIMER_KEY, 86400f);
                GameModel.Instance._GameState._DailyBonusState._ConsecutiveDaysPicked++;
                // Stored in UTC to match the calendar-day difference taken in Init.
                GameModel.Instance._GameState._DailyBonusState._LastPickup = new SerializableDateTime(DateTime.UtcNow);
                _ConsecutiveDaysLabel.text = GameModel.Instance._GameState._DailyBonusState._ConsecutiveDaysPicked.ToString();
                
                if(_DailyBonusButton != null)
                    _DailyBonusButton.Deactivate();
                
                // Saves once, after the boost counts, streak and pickup time have all changed, so
                // they are written together.
                GameModel.Instance.Save();
            }
        }

        /// <summary>
        /// Builds a white, centred "+" text object sized 10 by 50 with no parent; the caller
        /// attaches it to the icon panel.
        /// </summary>
        private GameObject CreateSeperator()
        {
            var sprite = new GameObject("Separator");
            var rect = sprite.AddComponent<RectTransform>();
            rect.sizeDelta = new Vector2(10, 50);
            Text text = sprite.AddComponent<Text>();
            text.text = "+";
            text.color = Color.white;
            text.resizeTextForBestFit = true;
            text.alignment = TextAnchor.MiddleCenter;
            return sprite;
        }

        /// <summary>
        /// Reuses the boost button prefab as a display-only icon. Its button is disabled and the
        /// awarded count is shown as its remaining uses.
        /// </summary>
        private GameObject GetBoostIcon(BoostType type, int count)
        {
            var boost = Instantiate(_BoostButtonPrefab);
            boost.transform.localScale = Vector3.one;
            boost._BoostType = type;
            boost._BoostIcon.sprite = DynamicSpritesHolder._Instance.GetBoostSprite(type);
            boost._RemainingUses = count;
            boost._BoostRemainingText.text = count.ToString();
            boost.GetComponent<Button>().interactable = false;
            return boost.gameObject;
        }

        public void DoneButtonClick()
        {
            ScreenHolder.Instance.CloseLastPopup();
            
            // Looks the button up again here instead of relying on the reference taken in
            // OnEnable.
            _DailyBonusButton = GameObject.FindGameObjectWithTag("DailyBonus");
            
            if (_DailyBonusButton != null)
            {
                // After a payout the button is destroyed and the handler's visibility flag
                // cleared. Without a spin it is shown again so the bonus can still be claimed
                // later.
                if (!m_interactable)
                {
                    Destroy(_DailyBonusButton);
                    IndependentPopupHandler._Instance._DailyBonusButtonVisible = false;
                }
                else
                {
                    _DailyBonusButton.Activate();
                }
            }
        }
    }
}
