/*
 * In-app purchase contract built on Unity IAP's IStoreListener: it initializes, queries products,
 * buys by id and restores purchases.
 */
using UnityEngine.Purchasing;

namespace Assets.Scripts.Utils.Shop {
    public interface IPurchaser : IStoreListener {
        void InitializePurchasing();

        bool IsInitialized();

        Product GetProductInfo(string productId);

        void BuyProductID(string productId);

        void RestorePurchases();
    }
}
