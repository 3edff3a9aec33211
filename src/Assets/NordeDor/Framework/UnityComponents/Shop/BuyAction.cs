/*
 * Asset base for what happens when a ShopProduct is bought.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Assets.Nordedor.Framework.UnityComponents.Shop
{
    public abstract class BuyAction : ScriptableObject
    {
        public abstract void ProcessPurchase(ShopProduct product);
        
    }
}
