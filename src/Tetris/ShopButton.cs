/*
 * Binds one shop button to a consumable product: on start it copies the product's name and price
 * into two labels, and a click passes that same product to Purchaser.
 */
using UnityEngine;
using Assets.External_Assets.Utils;
using Assets.Nordedor.Framework.UnityComponents.Shop;
using UnityEngine.UI;

namespace Tetris
{
    public class ShopButton : MonoBehaviour
    {
        public Text _ProductName;
        public Text _ProductPrice;
        public ConsumableShopProduct _Product;

        /// <summary>
        /// The labels are filled only once, so a later change to the product's name or price is not
        /// shown.
        /// </summary>
        void Start()
        {
            _ProductName.text = _Product._ProductName;
            _ProductPrice.text = _Product._ProductPrice;
        }

        public void BuyAction()
        {
            Purchaser.Instance.BuyProduct(_Product);
        }
    }
}
