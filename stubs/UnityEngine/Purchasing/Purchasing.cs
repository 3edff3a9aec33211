// Stand-in for UnityEngine.Purchasing (Unity IAP): a store that answers unpaid. UnityPurchasing.Initialize reports,
// on the next frame, an initialised store whose products are all on sale and none owned; every purchase fails on the
// next frame with PaymentDeclined; restoring Apple transactions answers false.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum PurchaseFailureReason
    {
        PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid,
        UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown
    }

    public interface IPurchasingModule { }
    public interface IStoreExtension { }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
        void InitiatePurchase(string productId);
        void ConfirmPendingPurchase(Product product);
    }

    public interface IStoreListener
    {
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        private static readonly StandardPurchasingModule s_Instance = new StandardPurchasingModule();
        private StandardPurchasingModule() { }
        public static StandardPurchasingModule Instance() => s_Instance;
    }

    public class ProductDefinition
    {
        public ProductDefinition(string id, string storeSpecificId, ProductType type)
        {
            this.id = id;
            this.storeSpecificId = storeSpecificId ?? id;
            this.type = type;
        }

        public ProductDefinition(string id, ProductType type) : this(id, id, type) { }

        public string id { get; }
        public string storeSpecificId { get; }
        public ProductType type { get; }
    }

    public class ProductMetadata
    {
        public ProductMetadata(string priceString, string title, string description, string currencyCode, decimal localizedPrice)
        {
            localizedPriceString = priceString;
            localizedTitle = title;
            localizedDescription = description;
            isoCurrencyCode = currencyCode;
            this.localizedPrice = localizedPrice;
        }

        public string localizedPriceString { get; }
        public string localizedTitle { get; }
        public string localizedDescription { get; }
        public string isoCurrencyCode { get; }
        public decimal localizedPrice { get; }
    }

    public class Product
    {
        internal Product(ProductDefinition definition, ProductMetadata metadata)
        {
            this.definition = definition;
            this.metadata = metadata;
        }

        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; }
        /// <summary>
        /// These values are fixed: every product reads as on sale with no receipt or transaction,
        /// where Unity IAP reports the store's actual state.
        /// </summary>
        public bool availableToPurchase => true;
        public bool hasReceipt => false;
        public string receipt => null;
        public string transactionID => null;
    }

    public class ProductCollection
    {
        private readonly Product[] m_Products;

        internal ProductCollection(Product[] products) { m_Products = products; }

        public Product[] all => (Product[])m_Products.Clone();
        public HashSet<Product> set => new HashSet<Product>(m_Products);

        public Product WithID(string id) => Array.Find(m_Products, p => p.definition.id == id);
        public Product WithStoreSpecificID(string id) => Array.Find(m_Products, p => p.definition.storeSpecificId == id);
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
        public Product purchasedProduct { get; }
    }

    public class ConfigurationBuilder
    {
        private readonly List<ProductDefinition> m_Products = new List<ProductDefinition>();

        private ConfigurationBuilder() { }

        /// <summary>
        /// The modules are ignored; Unity IAP uses them to pick the store.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) => new ConfigurationBuilder();

        public HashSet<ProductDefinition> products => new HashSet<ProductDefinition>(m_Products);

        // A product added twice keeps its first definition, as in Unity IAP.
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            if (!m_Products.Exists(p => p.id == id)) m_Products.Add(new ProductDefinition(id, type));
            return this;
        }

        internal List<ProductDefinition> Definitions => m_Products;
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (listener == null || builder == null) return;
            // Every product gets the same metadata: a price of $0.99 in USD, its id as the title
            // and no description, where Unity IAP fills these in from the store.
            var products = builder.Definitions.ConvertAll(d =>
                new Product(d, new ProductMetadata("$0.99", d.id, "", "USD", 0.99m))).ToArray();
            var store = new UnpaidStore(listener, new ProductCollection(products));
            NextFrame.Post(() => listener.OnInitialized(store, store));
        }

        private sealed class UnpaidStore : IStoreController, IExtensionProvider, IAppleExtensions
        {
            private readonly IStoreListener m_Listener;

            public UnpaidStore(IStoreListener listener, ProductCollection products)
            {
                m_Listener = listener;
                this.products = products;
            }

            public ProductCollection products { get; }

            /// <summary>
            /// The listener's ProcessPurchase is never called, so no purchase can succeed; each
            /// attempt fails on the next frame, as Unity IAP would report a declined payment.
            /// </summary>
            public void InitiatePurchase(Product product)
            {
                if (product == null) return;
                Console.Out.WriteLine("[IAP] purchase of " + product.definition.id + " declined (the store answers unpaid)");
                NextFrame.Post(() => m_Listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined));
            }

            public void InitiatePurchase(string productId)
            {
                Product p = products.WithID(productId);
                if (p != null) InitiatePurchase(p);
                else NextFrame.Post(() => m_Listener.OnPurchaseFailed(null, PurchaseFailureReason.ProductUnavailable));
            }

            /// <summary>
            /// Does nothing, since no purchase is ever left pending here, while Unity IAP uses this
            /// call to finish a pending transaction.
            /// </summary>
            public void ConfirmPendingPurchase(Product product) { }

            /// <summary>
            /// Only IAppleExtensions is provided, so any other extension type gives null, where
            /// Unity IAP offers others for each store.
            /// </summary>
            public T GetExtension<T>() where T : IStoreExtension => this is T ext ? ext : default(T);

            public void RestoreTransactions(Action<bool> callback)
            {
                if (callback != null) NextFrame.Post(() => callback(false));
            }
        }
    }
}
