/*
 * A single shop entry. `Start` shows the store's localized title, description and price when
 * `Purchaser` returns product info, and falls back to the values set in the Inspector otherwise. A
 * click asks `Purchaser` to buy `_ProductId`. For non-consumables, `Update` polls the game state
 * so the entry switches to purchased once a purchase has been recorded.
 */
using Assets.External_Assets.Utils;
using Assets.Main.Common.src;
using Assets.Main.TicTacToeGlow.src.app.model;
using Nordedor.Framework.Utils.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.TicTacToeGlow.src.app.screens.popup.Shop
{
    public class ShopItemScript : MonoBehaviour
    {
        public Text _CaptionText;
        public Text _DescriptionText;
        public Text _PriceText;
        public GameObject _PurchasedPanel;
        public Button _ShopButton;

        public string _ProductId;

        public string _ProductCaption;
        public string _ProductDescription;
        public float _Price;
        public bool _Purchased;
        public bool _IsConsumable;

        void Start()
        {
            // The item is hidden when the store has not finished initializing.
            if (!Purchaser.Instance.IsInitialized())
            {
                this.gameObject.Deactivate();
            }

            var product = Purchaser.Instance.GetProductInfo(_ProductId);
            if (product != null)
            {
                _CaptionText.text = product.metadata.localizedTitle;
                _DescriptionText.text = product.metadata.localizedDescription;
                _PriceText.text = product.metadata.localizedPriceString;
                // Consumables are never marked purchased; a non-consumable counts as owned when
                // the store reports a receipt for it.
                _Purchased = !_IsConsumable && product.hasReceipt;
            }
            else
            {
                _CaptionText.text = _ProductCaption;
                _DescriptionText.text = _ProductDescription;
                // The fallback price is the float with a dollar sign in front, so a `_Price` of
                // 0.99 shows "$0.99".
                _PriceText.text = "$" + _Price;
            }

            // Consumable entries keep their button enabled and never change the purchased panel.
            if (!_IsConsumable)
            {
                _PurchasedPanel.SetActive(_Purchased);
                _ShopButton.interactable = !_Purchased;
            }

            _ShopButton.onClick.AddListener(
                delegate { Purchaser.Instance.BuyProductID(_ProductId); });
        }

        /// <summary>
        /// Checks every frame until a non-consumable is recorded as purchased; after that, the
        /// outer condition skips the work.
        /// </summary>
        void Update()
        {
            if (!_Purchased && !_IsConsumable)
            {
                var purchased =
                    GameModel.Instance._GameState.ProductPurchased(_ProductId);

                if (!_Purchased)
                {
                    if (purchased)
                    {
                        _Purchased = true;
                        _PurchasedPanel.SetActive(_Purchased);
                        _ShopButton.interactable = false;
                    }
                }
            }
        }
    }
}
