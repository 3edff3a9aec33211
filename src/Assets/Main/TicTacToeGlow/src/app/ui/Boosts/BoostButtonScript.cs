/*
 * Drives one boost button: it mirrors the stored use count for its BoostType, spends one use per
 * accepted click by calling the assigned action and saving the lowered count and usage statistics,
 * and opens a purchase popup when no use is left or no action is assigned. Purchases register a
 * one-shot consumable callback that adds the bought amount to the saved boost counts.
 * BoostPanelScript creates these buttons and sets their action, condition and sprites.
 */
using System;
using System.Collections.Generic;
using Assets.External_Assets.Utils;
using Assets.Main.Common.src;
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.Scripts.UI.Popup;
using Nordedor.Framework.Utils.Extensions;
using Nordedor.Framework.Utils.Helpers;
using Nordedor.Framework.UnityComponents.Goals;
using UnityEngine;
using UnityEngine.UI;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.NordeDor.Unity.Framework.UI;

namespace Assets.Main.TicTacToeGlow.src.app.ui.Boosts
{
    public class BoostButtonScript : MonoBehaviour
    {
        public BoostType _BoostType;
        public int _RemainingUses;

        public Text _BoostRemainingText;
        public Image _BoostIcon;
        public Image _GlowImage;
        public Image _NoUsesImage;

        public UnityEngine.Events.UnityAction _ButtonEvent;
        /// <summary>
        /// When true, OnEnable keeps the current _RemainingUses instead of reloading it from game
        /// state.
        /// </summary>
        public bool _Static;
        /// <summary>
        /// Optional gate checked before a use is spent; returning false cancels the click with no
        /// change.
        /// </summary>
        public Func<bool> _ButtonConditionEvent;
        public ScreenItem _BackFromShopScreen;

        private bool m_disabled;

        private void OnEnable()
        {
            if (!_Static)
            {
                // Reloads the stored count on every enable, so counts changed elsewhere show up.
                _RemainingUses = GameModel.Instance._GameState._TicTacToeGameState._Boosts[_BoostType];
            }
        }

        public void ClickBoost()
        {
            if (m_disabled)
            {
                return;
            }
            // A button with uses left but no _ButtonEvent falls through to the shop branch, just
            // like one with zero uses.
            if (_ButtonEvent != null && _RemainingUses > 0)
            {
                if (_ButtonConditionEvent != null && !_ButtonConditionEvent())
                {
                    return;
                }
                // The local count drops before the action runs, and the saved count is then set
                // from it, so both are equal after the click.
                _RemainingUses--;
                _ButtonEvent();
                GameModel.Instance._GameState._TicTacToeGameState._Boosts[_BoostType] = _RemainingUses;
                GameModel.Instance._GameState._Statistics._BoostUses[_BoostType]++;
                GameModel.Instance.Save();
            }
            else
            {
                if(InternetChecker.Instance.IsInternetAvailable)
                {
                    // The caption key is built from the enum name, e.g. BlackOut gives "BlackOut
                    // Boost", and is then localized.
                    GenericShopPopup popup = ScreenHolder.Instance.ShowScreen<GenericShopPopup>(ScreenIds.BoostVideoShopPopup, GetShopItems())
                                                                            .SetCaption(I2.Loc.ScriptLocalization.Get(string.Format("{0} Boost", _BoostType)));
                    if (!Purchaser.Instance.IsAdsFree())
                    {
                        popup.SetDescription(I2.Loc.ScriptLocalization.Descriptions.Descriptions_PurchaseRemoveAds);
                    }
                }
                else
                {
                    ScreenHolder.Instance.ShowScreen(ScreenIds.NoInternetPopup);
                }
            }
        }

        public List<ShopItem> GetShopItems()
        {
            List<ShopItem> list = new List<ShopItem>();
            foreach (string productId in GetProducts(_BoostType))
            {
                UnityEngine.Purchasing.Product productInfo = Purchaser.Instance.GetProductInfo(productId);
                list.Add(new ShopItem
                         {
                            ProductId = productInfo.definition.id,
                            ProductDescription = productInfo.metadata.localizedDescription,
                            ProductName = productInfo.metadata.localizedTitle.TrimParenthesisText(),
                            ProductPrice = productInfo.metadata.localizedPriceString,
                            ProductIcon = DynamicSpritesHolder._Instance.GetBoostSprite(_BoostType, false),
                            BuyAction = () =>
                                        {
                                            // AddOnce registers the reward handler for this
                                            // purchase before BuyProductID starts it.
                                            Purchaser.Instance.BUY_CONSUMABLE_CALBACK.AddOnce(reward =>
                                            {
                                                // The reward's own type decides which count grows,
                                                // and it may differ from this button's type; a
                                                // reward type that maps to no boost is ignored.
                                                BoostType? boot = reward.RewardType.ToBoostType();
                                                if (boot != null)
                                                {
                                                    // Only the saved count changes here; _RemainingUses
                                                    // catches up when OnEnable or
                                                    // BoostPanelScript.AddBoost reads the state again.
                                                    GameModel.Instance._GameState._TicTacToeGameState._Boosts[boot.Value] += ((int)reward.Value);
                                                    GameModel.Instance.Save();
                                                    ScreenHolder.Instance.ShowScreen(ScreenIds.VideoWatchedPopup,
                                                        new BoostBonus {
                                                                            _BoostBoostType = boot.Value,
                                                                            Value = reward.Value
                                                        });
                                                }
                                            });
                                            Purchaser.Instance.BuyProductID(productInfo.definition.id);
                                        }
                         });
            }
            return list;
        }

        public string[] GetProducts(BoostType type)
        {
            // Inspector and BlackOut get their own ids; every other type, Rewind included, gets
            // the rewind ids.
            if (type == BoostType.Inspector)
            {
                return new [] { "inspector_5", "inspector_10" };
            }
            if (type == BoostType.BlackOut)
            {
                return new [] { "blackout_5", "blackout_10" };
            }
            return new [] { "rewind_5", "rewind_10" };
        }

        public void PressedButton(bool pressed)
        {
            _NoUsesImage.gameObject.SetActive(pressed);
        }

        public void SetBoostSprites(Sprite icon, Sprite pressedIcon)
        {
            _BoostIcon.sprite = icon;
            // Only the first entry of the MultiImageButton's pressed-sprite list is replaced.
            GetComponent<MultiImageButton>()._PressedSwitchSprites[0] = pressedIcon;
        }

        public void Glow(bool glow)
        {
            _GlowImage.gameObject.SetActive(glow);
        }

        public void Disable()
        {
            m_disabled = true;
        }

        public void Enable()
        {
            m_disabled = false;
        }

        private void Update()
        {
            // Zero uses shows "+", hinting that a click opens the shop; ClickBoost never lowers
            // the count below zero.
            if (_RemainingUses == 0)
            {
                _BoostRemainingText.text = "+";
            }
            else
            {
                _BoostRemainingText.text = _RemainingUses.ToString();
            }
        }
    }
}
