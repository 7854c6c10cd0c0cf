using System;

using UnityEngine;
using UnityEngine.UI;

using UnityEngine.Purchasing;


using System.Security.Cryptography;
using UnityEngine.SceneManagement;

namespace CompleteProject
{
    // Deriving the Purchaser class from IStoreListener enables it to receive messages from Unity Purchasing.
    public class Purchaser : MonoBehaviour, IStoreListener
    {
        /// <summary>
        /// Static so the store references outlive this scene and are shared by every Purchaser;
        /// Start reuses them instead of initializing again.
        /// </summary>
        private static IStoreController m_StoreController;          // The Unity Purchasing system.
        private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.
        /// <summary>
        /// Set only in OnInitialized on this instance, so UpdatePriceText must not run before that
        /// callback has reached this object.
        /// </summary>
        private IStoreController iStoreController;                  // The Unity Purchasing system.
                                       
        private UpgradeController upgradeController;

        public Text Price1Text;
        public Text Price2Text;

        /// <summary>
        /// Ids must match the products defined on the store. ProcessPurchase compares them
        /// ordinally, so case matters.
        /// </summary>
        public static string PRODUCT_100_DIAMONDS = "standard";
        public static string PRODUCT_300_DIAMONDS = "premium";

        // General product identifiers for the consumable, non-consumable, and subscription products.
        // Use these handles in the code to reference which product to purchase. Also use these values 
        // when defining the Product Identifiers on the store.
        public static string kProductIDNonConsumable = "nonconsumable";
        public static string kProductIDSubscription = "subscription";

        // Apple App Store-specific product identifier for the subscription product.
        private static string kProductNameAppleSubscription = "com.unity3d.subscription.new";

        // Apple App Store-specific product identifier for the non-consumable product.
        private static string kProductNameAppleNonConsumable = "APPLE_NONCONSUMABLE_PRODUCT_ID";


        // Google Play Store-specific product identifiers.
        private static string kProductNameGooglePlayNonConsumable = "ro.elvatra.ironsuit.removeads";
        /// <summary>
        /// Same strings as PRODUCT_100_DIAMONDS and PRODUCT_300_DIAMONDS, so the general ids are
        /// also the Google Play ids.
        /// </summary>
        private static string kProductNameGooglePlayConsumable1 = "standard";
        private static string kProductNameGooglePlayConsumable2 = "premium";
        private static string kProductNameGooglePlaySubscription = "com.unity3d.subscription.original";

        private static System.Action<bool> dj;

        void Awake()
        {
        }
        void Start()
        {
            // If we haven't set up the Unity Purchasing reference
            if (m_StoreController == null)
            {
                // Begin to configure our connection to Purchasing
                InitializePurchasing();
            }
            else
            {
                // Purchasing stays set up across scenes; this scene's screen still needs the prices.
                OnInitialized(m_StoreController, m_StoreExtensionProvider);
            }
        }

        /// <summary>
        /// Purchaser initialization. 
        /// </summary>
        public void InitializePurchasing()
        {
            // If we have already connected to Purchasing ...
            if (IsInitialized())
            {
                // ... we are done here.
                return;
            }


            // Create a builder, first passing in a suite of Unity provided stores.
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            // Add a product to sell / restore by way of its identifier.
            builder.AddProduct(kProductIDNonConsumable, ProductType.NonConsumable);
            // Consumables can be bought repeatedly; each completed purchase runs ProcessPurchase
            // again.
            builder.AddProduct(PRODUCT_100_DIAMONDS, ProductType.Consumable);
            builder.AddProduct(PRODUCT_300_DIAMONDS, ProductType.Consumable);

            // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
            // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
            UnityPurchasing.Initialize(this, builder);

        }

        /// <summary>
        /// Both references are assigned together in OnInitialized, so they are either both set or
        /// both null.
        /// </summary>
        private bool IsInitialized()
        {
            // Only say we are initialized if both the Purchasing references are set.
            return m_StoreController != null && m_StoreExtensionProvider != null;
        }

        /// <summary>
        /// Returns before the purchase completes; the 100 currency is granted later in
        /// ProcessPurchase.
        /// </summary>
        public void Buy100Diamonds()
        {
            // Buy the 100 diamonds pack
            BuyProductID(PRODUCT_100_DIAMONDS);
        }

        /// <summary>
        /// Returns before the purchase completes; the 300 currency is granted later in
        /// ProcessPurchase.
        /// </summary>
        public void Buy300Diamonds()
        {
            // Buy the 300 diamonds pack
            BuyProductID(PRODUCT_300_DIAMONDS);
        }

        // Buy the product with the general product identifier.
        private void BuyProductID(string productId)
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
                    // A product is null or unavailable when this device's store did not return it
                    // during initialization.
                    Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                    // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed.
                    m_StoreController.InitiatePurchase(product);
                }
                // Otherwise ...
                else
                {
                    // ... report the product look-up failure situation  
                    Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                }
            }
            // Otherwise ...
            else
            {
                // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
                // retrying initiailization.
                Debug.Log("BuyProductID FAIL. Not initialized.");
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
                Debug.Log("RestorePurchases FAIL. Not initialized.");
                // Restoring does not start initialization; the caller must retry after
                // OnInitialized.
                return;
            }

            // If we are running on an Apple device ... 
            if (Application.platform == RuntimePlatform.IPhonePlayer ||
                Application.platform == RuntimePlatform.OSXPlayer)
            {
                // ... begin restoring purchases
                Debug.Log("RestorePurchases started ...");

                // Fetch the Apple store-specific subsystem.
                var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
                // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
                // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
                apple.RestoreTransactions((result) =>
                {
                    // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                    // no purchases are available to be restored.
                    Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
                }
                );
            }
            // Otherwise ...
            else
            {
                // ... report the fact restoration is unsupported for this platform.
                Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
            }
        }

        /// <summary>
        /// Needs initialization first. WithID of an unregistered id returns no product, so both ids
        /// must stay registered in InitializePurchasing.
        /// </summary>
        public void UpdatePriceText()
        {
            
            Price1Text.text = iStoreController.products.WithID(PRODUCT_100_DIAMONDS).metadata.localizedPriceString;
            Price2Text.text = iStoreController.products.WithID(PRODUCT_300_DIAMONDS).metadata.localizedPriceString;

        }

        //  
        // --- IStoreListener
        //

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            // Purchasing has succeeded initializing. Collect our Purchasing references.
            Debug.Log("OnInitialized: PASS");

            // Overall Purchasing system, configured with products for this application.
            m_StoreController = controller;
            // Store specific subsystem, for accessing device-specific store features.
            m_StoreExtensionProvider = extensions;

            // The prices are copied only when an object named Upgrade exists in the current scene.
            // Scenes without it get no price strings.
            if(GameObject.Find("Upgrade") != null)
            {
                upgradeController = GameObject.Find("Upgrade").GetComponent<UpgradeController>();
                upgradeController.price1 = controller.products.WithID(PRODUCT_100_DIAMONDS).metadata.localizedPriceString;
                upgradeController.price2 = controller.products.WithID(PRODUCT_300_DIAMONDS).metadata.localizedPriceString;
            }
            Debug.Log("Updatepreturiiap");


            // This callback also runs from Start on later scenes with the stored controller, so
            // each instance gets its own reference.
            iStoreController = controller;

        }


        /// <summary>
        /// The static controller stays null, so the next Purchaser Start calls InitializePurchasing
        /// again.
        /// </summary>
        public void OnInitializeFailed(InitializationFailureReason error)
        {
            // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
            Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
        }



        /// <summary>
        /// Returning Complete tells the store this purchase is finished, and it is not delivered
        /// again. Every grant must therefore be saved before the return.
        /// </summary>
        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
        {
            // A non-consumable product has been purchased by this user.
            if (string.Equals(args.purchasedProduct.definition.id, kProductIDNonConsumable, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            }
            // Or ... a consumable product has been purchased by this user.
            else
            if (string.Equals(args.purchasedProduct.definition.id, PRODUCT_100_DIAMONDS, StringComparison.Ordinal))
            {
                // Either diamond pack also sets the ads-removed flag, besides adding currency.
                PlayerPrefs.SetInt("adsRemoved", 1);
                GameStatus gs = GameController.current.GetGameStatus();
                gs.gameSaves.hardCurrency += 100;
                // Saved before Complete is returned; otherwise a grant lost now would never be
                // redelivered.
                gs.SaveGameStatus();
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            }
            // Or ... a consumable product has been purchased by this user.
            else
            if (string.Equals(args.purchasedProduct.definition.id, PRODUCT_300_DIAMONDS, StringComparison.Ordinal))
            {
                PlayerPrefs.SetInt("adsRemoved", 1);
                GameStatus gs = GameController.current.GetGameStatus();
                gs.gameSaves.hardCurrency += 300;
                gs.SaveGameStatus();
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            }
            // Or ... a subscription product has been purchased by this user.
            else if (string.Equals(args.purchasedProduct.definition.id, kProductIDSubscription, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            }
            // Or ... an unknown product has been purchased by this user.
            else
            {
                // Unrecognized ids are still marked Complete, so they are consumed without any
                // grant.
                Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
            }

            // Return a flag indicating whether this product has completely been received, or if the application needs 
            // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
            // saving purchased products to the cloud, and when that save is delayed. 
            return PurchaseProcessingResult.Complete;
        }


        /// <summary>
        /// Logs the store-specific id rather than the general id.
        /// </summary>
        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {
            // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
            // this reason with the user to guide their troubleshooting actions.
            Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
                product.definition.storeSpecificId, failureReason));
        }
    }
}
