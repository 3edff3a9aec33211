/*
 * Adds a consumable purchase's amount to the global hint counter and shows a short success toast.
 */
using Assets.Nordedor.Framework.UnityComponents.Shop;
using UnityEngine;

namespace Assets.External_Assets.Utils.BuyActions
{

    [CreateAssetMenu(fileName = "AddHintsBuy",
                menuName = "Shop/BuyActions/AddHintsBuy", order = 3)]
    public class AddHintsBuyAction : BuyAction
    {
        public override void ProcessPurchase(ShopProduct product)
        {
            // Passes when the runtime type is ConsumableShopProduct or one of its base types. Any
            // other product is ignored with no message.
            if (product.GetType().IsAssignableFrom(typeof(ConsumableShopProduct)))
            {
                var consumableProduct = (ConsumableShopProduct) product;
                GameState.hint.ChangeValue(consumableProduct._ConsumableValue);
                Toast.instance.ShowMessage("Your purchase is successful", 1.5f);
            }
        }
    }
}
