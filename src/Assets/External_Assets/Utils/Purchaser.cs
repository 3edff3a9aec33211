using System;
using Assets.Main.TicTacToeGlow.src;
using Assets.Main.TicTacToeGlow.src.app;
using Assets.Main.src.app.components;
using Assets.Main.Common.src.GameModels.Enums;
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.Main.TicTacToeGlow.src.app.ui.Boosts;
using Assets.Scripts.Utils.Shop;
using Assets.Nordedor.Framework.UnityComponents.Shop;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.Purchasing;
using System.Collections.Generic;
using System.Linq;
using Nordedor.Framework.UnityComponents.Goals;
using Nordedor.Framework.UnityComponents.Utils;

namespace Assets.External_Assets.Utils
{
    public class Purchaser : MonoBehaviour, IPurchaser, IStoreListener
    {
        private static Purchaser m_instance;

        public bool _Debug;

        public Signal BUY_ITEM_CALLBACK = new Signal();
        public Signal<Reward> BUY_CONSUMABLE_CALBACK = new Signal<Reward>();
        public event Action OnShopInitialised = () => { };
        static IStoreController m_StoreController;
        static IExtensionProvider m_StoreExtensionProvider;

        public static Purchaser Instance
        {
            get { return m_instance; }
        }

        // General product identifiers for the non-consumable products.
        // Use these handles in the code to reference which product to purchase. Also use these values
        // when defining the Product Identifiers on the store.
        public static string kProductIDRemoveAds = "remove_ads";
        public static string kProductIDUnlimitedUndo = "special_offer";

        public static Dictionary<string, List<Reward>> _ConsumableProducts = new Dictionary<string, List<Reward>>()
        {
            {
                "rewind_1", new List<Reward>()
                {
                    new BoostBonus()
                    {
                        RewardType = RewardType.SpecificBoostRewind, _BoostBoostType = BoostType.Rewind, Value = 1
                    }
                }
            },
            {
                "rewind_5", new List<Reward>()
                {
                    new BoostBonus()
                    {
                        RewardType = RewardType.SpecificBoostRewind, _BoostBoostType = BoostType.Rewind, Value = 5
                    }
                }
            },
            {
                "rewind_10", new List<Reward>()
                {
                    new BoostBonus()
                    {
                        RewardType = RewardType.SpecificBoostRewind, _BoostBoostType = BoostType.Rewind, Value = 10
                    }
                }
            },
            {
                "blackout_1", new List<Reward>()
                {
                    new BoostBonus()
                    {
                        RewardType = RewardType.SpecificBoostBlackout, _BoostBoostType = BoostType.BlackOut, Value = 1
                    }
                }
            },
            {
                "blackout_5", new List<Reward>()
                {
                    new BoostBonus()
                    {
                        RewardType = RewardType.SpecificBoostBlackout, _BoostBoostType = BoostType.BlackOut, Value = 5
                    }
                }
            },
            {
                "blackout_10", new List<Reward>()
                {
                    new BoostBonus()
                    {
                        RewardType = RewardType.SpecificBoostBlackout, _BoostBoostType = BoostType.BlackOut, Value = 10
                    }
                }
            },
            {
                "inspector_1", new List<Reward>()
                {
                    new BoostBonus()
                    {
                        RewardType = RewardType.SpecificBoostInspector, _BoostBoostType = BoostType.Inspector, Value = 1
                    }
                }
            },
            {
                "inspector_5", new List<Reward>()
                {
                    new BoostBonus()
                    {
                        RewardType = RewardType.SpecificBoostInspector, _BoostBoostType = BoostType.Inspector, Value = 5
                    }
                }
            },
            {
                "inspector_10", new List<Reward>()
                {
                    new BoostBonus()
                    {
                        RewardType = RewardType.SpecificBoostInspector, _BoostBoostType = BoostType.Inspector, Value = 10
                    }
                }
            },
            {
                "boost_pack_5", new List<Reward>()
                {
                    new BoostBonus()
                    {
                        RewardType = RewardType.SpecificBoostBlackout, _BoostBoostType = BoostType.BlackOut, Value = 5
                    },
                    new BoostBonus()
                    {
                        RewardType = RewardType.SpecificBoostRewind, _BoostBoostType = BoostType.Rewind, Value = 5
                    },
                    new BoostBonus()
                    {
                        RewardType = RewardType.SpecificBoostInspector, _BoostBoostType = BoostType.Inspector, Value = 5
                    },
                }
            },
            {
                "energy_10", new List<Reward>()
                {
                    new BoostBonus()
                    {
                        RewardType = RewardType.Energy, Value = 10
                    },
                }
            },
            {
                "energy_30", new List<Reward>()
                {
                    new BoostBonus()
                    {
                        RewardType = RewardType.Energy, Value = 30
                    },
                }
            },
        };

        public ShopProduct[] _NonConsumableProducts;
        public ConsumableShopProduct[] _ConsumableShopProducts;

        void Awake()
        {
            if (m_instance != null && m_instance != this)
            {
                Destroy(this.gameObject);
            }
            else
            {
                m_instance = this;
            }

            DontDestroyOnLoad(this);
        }

        void Start()
        {
            // If we haven't set up the Unity Purchasing reference
            if (m_StoreController == null)
            {
                // Begin to configure our connection to Purchasing
                InitializePurchasing();
            }
        }

        public void InitializePurchasing()
        {
            // If we have already connected to Purchasing ...
            if (IsInitialized())
            {
                // ... we are already initialized; exit
                return;
            }


            // Create a builder, first passing in a suite of Unity provided stores.
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

            Log.Debug("Builder initialised");
            foreach (var productId in _ConsumableProducts.Keys)
            {
                builder.AddProduct(productId, ProductType.Consumable);
            }

            foreach (var product in _NonConsumableProducts)
            {
                builder.AddProduct(product._ProductId, ProductType.NonConsumable);
            }

            foreach (var product in _ConsumableShopProducts)
            {
                builder.AddProduct(product._ProductId, ProductType.Consumable);
            }


            Log.Debug("Products Added");

            // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration
            // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
            UnityPurchasing.Initialize(this, builder);

            Log.Debug("Unity Purchasing initialised");
        }


        public bool IsInitialized()
        {
            // Only say we are initialized if both the Purchasing references are set.
            return m_StoreController != null && m_StoreExtensionProvider != null;
        }


        public void BuyRemoveAds()
        {
            BuyProductID(kProductIDRemoveAds);
        }

        public void BuyUnlimitedUndo()
        {
            // Buy the product using its general identifier. Expect a response either
            // through ProcessPurchase or OnPurchaseFailed asynchronously.
            BuyProductID(kProductIDUnlimitedUndo);
        }

        public bool IsRemoveAdsBought()
        {
            if (IsInitialized())
            {
                // Check if our Store knows about the product and whether it has a receipt.
                var subscriptionProduct = m_StoreController.products.WithID(kProductIDRemoveAds);

                // If the product doesn't have a receipt then it wasn't purchased
                if (subscriptionProduct != null && subscriptionProduct.hasReceipt)
                    return true;
            }

            // Return false if not initialized or no receipt
            return false;
        }

        public bool IsAdsFree()
        {
            return !MainContext.Instance._OwerideAdsShow &&
                   (GameModel.Instance._GameState.ProductOwnedIdList.Count > 0 ||
                    IsRemoveAdsBought());
        }

        public bool IsUnlimitedUndoBought()
        {
            if (IsInitialized())
            {
                // Check if our Store knows about the product and whether it has a receipt.
                var subscriptionProduct = m_StoreController.products.WithID(kProductIDUnlimitedUndo);

                // If the product doesn't have a receipt then it wasn't purchased
                if (subscriptionProduct != null && subscriptionProduct.hasReceipt)
                    return true;
            }

            // Return false if not initialized or no receipt
            return false;
        }

        public ShopProduct GetProduct(string productId)
        {
            ShopProduct result =
                _NonConsumableProducts.FirstOrDefault<ShopProduct>((ShopProduct x) => x._ProductId == productId);
            return result ??
                   _ConsumableShopProducts.FirstOrDefault<ConsumableShopProduct>(
                       (ConsumableShopProduct x) => x._ProductId == productId);
        }

        public Product GetProductInfo(string productId)
        {
            // If Purchasing has been initialized ...
            if (IsInitialized())
            {
                // ... look up the Product reference with the general product identifier and the Purchasing
                // system's products collection.
                Product product = m_StoreController.products.WithID(productId);
                return product;
            }

            return null;
        }

        public void BuyProduct(ShopProduct product)
        {
            // If Purchasing has been initialized ...
            if (IsInitialized())
            {
                Product impl = GetProductInfo(product._ProductId);
                // If the look up found a product for this device's store and that product is ready to be sold ... 
                if (impl != null && impl.availableToPurchase)
                {
                    Log.Debug(string.Format("Purchasing product asychronously: '{0}'", impl.definition.id));
                    // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                    // asynchronously.
                    m_StoreController.InitiatePurchase(impl);

                    AnalyticsHelper.LogEvent("Button - Click", "Shop", "Buy Product -" + impl);
                }
                // Otherwise ...
                else
                {
                    // ... report the product look-up failure situation  
                    Log.Debug(
                        "BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                }
            }
            // Otherwise ...
            else
            {
                // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
                // retrying initiailization.
                Log.Debug("BuyProductID FAIL. Not initialized.");
            }
        }

        public void BuyProductID(string productId)
        {
            if (_Debug)
            {
                if (_ConsumableProducts.ContainsKey(productId))
                {
                    foreach (var consumableProduct in _ConsumableProducts[productId])
                    {
                        BuyConsumable(consumableProduct);
                    }
                }
            }
            else
            {
                // If Purchasing has been initialized ...
                if (IsInitialized())
                {
                    // ... look up the Product reference with the general product identifier and the Purchasing 
                    // system's products collection.
                    Product product = m_StoreController.products.WithID(productId);
                    // If the look up found a product for this device's store and that product is ready to be sold ... 
                    if (product != null && product.availableToPurchase)
                    {
                        Log.Debug(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                        // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                        // asynchronously.
                        m_StoreController.InitiatePurchase(product);
                        AnalyticsHelper.LogEvent("Button - Click", "Shop", "Buy Product -" + productId);
                    }
                    // Otherwise ...
                    else
                    {
                        // ... report the product look-up failure situation  
                        Log.Debug(
                            "BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                    }
                }
                // Otherwise ...
                else
                {
                    // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
                    // retrying initiailization.
                    Log.Debug("BuyProductID FAIL. Not initialized.");
                }
            }
        }
        // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
        // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
        public void RestorePurchases()
        {
            // If Purchasing has not yet been set up ...
            if (!IsInitialized())
            {
                // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
                Log.Debug("RestorePurchases FAIL. Not initialized.");
                return;
            }

            // If we are running on an Apple device ... 
            if (Application.platform == RuntimePlatform.IPhonePlayer ||
                Application.platform == RuntimePlatform.OSXPlayer)
            {
                // ... begin restoring purchases
                Log.Debug("RestorePurchases started ...");

                // Fetch the Apple store-specific subsystem.
                var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
                // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
                // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
                apple.RestoreTransactions((result) =>
                {
                    // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                    // no purchases are available to be restored.
                    Log.Debug("RestorePurchases continuing: " + result +
                              ". If no further messages, no purchases available to restore.");
                });
            }
            // Otherwise ...
            else
            {
                // We are not running on an Apple device. No work is necessary to restore purchases.
                Log.Debug("RestorePurchases FAIL. Not supported on this platform. Current = " +
                          Application.platform);
            }
        }

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            Log.Debug("OnInitialized: PASS");
            // Overall Purchasing system, configured with products for this application.
            m_StoreController = controller;
            // Store specific subsystem, for accessing device-specific store features.
            m_StoreExtensionProvider = extensions;

            InitializePurchases();
            OnShopInitialised();

            foreach (var product in _NonConsumableProducts)
            {
                product.FillDetails(this);
            }

            foreach (var product in _ConsumableShopProducts)
            {
                product.FillDetails(this);
            }
        }

        private void InitializePurchases()
        {
            var removeadsProduct = MainContext.GetStringSha256Hash(kProductIDRemoveAds);
            var unlimitedundoProduct = MainContext.GetStringSha256Hash(kProductIDUnlimitedUndo);
            if (Instance.IsRemoveAdsBought() && !GameModel.Instance._GameState.ProductOwnedIdList.Contains(removeadsProduct))
            {
                GameModel.Instance._GameState.ProductOwnedIdList.Add(removeadsProduct);
            }

            if (Instance.IsUnlimitedUndoBought() && !GameModel.Instance._GameState.ProductOwnedIdList.Contains(unlimitedundoProduct))
            {
                GameModel.Instance._GameState.ProductOwnedIdList.Add(unlimitedundoProduct);
            }

            GameModel.Instance.Save();
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
            Log.Debug("OnInitializeFailed InitializationFailureReason:" + error);

            foreach (var product in _NonConsumableProducts)
            {
                product._ProductName = "Not Avaliable";
            }

            foreach (var product in _ConsumableShopProducts)
            {
                product._ProductName = "Not Avaliable";
            }
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
        {
            if (String.Equals(args.purchasedProduct.definition.id, kProductIDUnlimitedUndo, StringComparison.Ordinal))
            {
                Log.Debug(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

                UnlimittedUndoBought();
                BUY_ITEM_CALLBACK.Dispatch();
            }
            else if (_ConsumableProducts.ContainsKey(args.purchasedProduct.definition.id))
            {
                foreach (var consumable in _ConsumableProducts[args.purchasedProduct.definition.id])
                {
                    BuyConsumable(consumable);
                }

                BUY_ITEM_CALLBACK.Dispatch();
            }
            else if (_NonConsumableProducts.Any<ShopProduct>((ShopProduct x) =>
                x._ProductId == args.purchasedProduct.definition.id))
            {
                var product = _NonConsumableProducts.First<ShopProduct>((ShopProduct x) =>
                    x._ProductId == args.purchasedProduct.definition.id);

                Log.Debug(String.Format("ProcessPurchase: {0}", product._ProductId));

                product.Purchased();
            }
            else if (_ConsumableShopProducts.Any<ConsumableShopProduct>((ConsumableShopProduct x) =>
                x._ProductId == args.purchasedProduct.definition.id))
            {
                var product = _ConsumableShopProducts.First<ConsumableShopProduct>((ConsumableShopProduct x) =>
                    x._ProductId == args.purchasedProduct.definition.id);

                Log.Debug(String.Format("ProcessPurchase: {0}", product._ProductId));

                product.Purchased();
            }
            // Or ... an unknown product has been purchased by this user.
            else
            {
                BUY_CONSUMABLE_CALBACK = new Signal<Reward>();
                Log.Debug(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'",
                    args.purchasedProduct.definition.id));
            }

            return PurchaseProcessingResult.Complete;
        }

        void BuyConsumable(Reward bought)
        {
            BUY_CONSUMABLE_CALBACK.Dispatch(bought);
            RemoveAdsBought();
        }

        public static void UnlimittedUndoBought()
        {
            var sub = MainContext.GetStringSha256Hash(kProductIDRemoveAds);
            if (!GameModel.Instance._GameState.ProductOwnedIdList.Contains(sub))
            {
                GameModel.Instance._GameState.ProductOwnedIdList.Add(sub);
            }

            sub = MainContext.GetStringSha256Hash(kProductIDUnlimitedUndo);
            if (!GameModel.Instance._GameState.ProductOwnedIdList.Contains(sub))
            {
                GameModel.Instance._GameState.ProductOwnedIdList.Add(sub);
            }

            GameModel.Instance.Save();
        }

        public static void RemoveAdsBought()
        {
            var sub = MainContext.GetStringSha256Hash(kProductIDRemoveAds);
            if (!GameModel.Instance._GameState.ProductOwnedIdList.Contains(sub))
            {
                GameModel.Instance._GameState.ProductOwnedIdList.Add(sub);
            }

            if (AdsHelper.Instance != null)
            {
                AdsHelper._AdsDisabled = true;
                AdsHelper.Instance.Banner.HideBanner();
            }

            GameModel.Instance.Save();
        }

        public static void BoosterBought(BoostType type, int count)
        {
            if (GameModel.Instance._GameState._TicTacToeGameState._Boosts.ContainsKey(type))
            {
                GameModel.Instance._GameState._TicTacToeGameState._Boosts[type] += count;
                GameModel.Instance.Save();
            }
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {
            BUY_CONSUMABLE_CALBACK = new Signal<Reward>();
            // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
            // this reason with the user to guide their troubleshooting actions.
            Log.Debug(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
                product.definition.storeSpecificId, failureReason));
        }
    }
}
