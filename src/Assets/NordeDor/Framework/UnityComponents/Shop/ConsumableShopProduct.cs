/*
 * Product asset, created from the Shop menu, that carries a consumable amount.
 */
using UnityEngine;
namespace Assets.Nordedor.Framework.UnityComponents.Shop
{
    [CreateAssetMenu(fileName = "ConsumableShopProduct", menuName = "Shop/Consumable Product", order = 2)]
    public class ConsumableShopProduct : ShopProduct
    {
        public int _ConsumableValue;

    }
}
