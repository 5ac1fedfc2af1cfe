using UnityEngine;
using UnityEngine.UI; 
using System;
using UnityEngine.Purchasing;

/// <summary>
/// Unity IAP listener for three products: remove-ads, which is non-consumable, and two consumable
/// tools. The controller and extensions are static, so they outlive this object, and Start skips
/// initialising once they are set.
/// </summary>
public class IAP : MonoBehaviour, IStoreListener
{
    public static IAP instance { get; private set; }
    static IStoreController m_StoreController;
    static IExtensionProvider m_StoreExtensionProvider;

    private const string kProductIDRemoveAD = "com.zenbetix.crossmatch.removeads";
    private const string kProductIDRefreshItem = "com.zenbetix.crossmatch.refresh";
    private const string kProductIDCrossMatchItem = "com.zenbetix.crossmatch.crossmatch";

    public Button removeADButton; 
    public Button restoreButton; 

    void Awake()
    {
        // instance is the last IAP awoken; all instances share the static store references.
        instance = this;
    }

    void Start()
    {
        // If we haven't set up the Unity Purchasing reference
        if (m_StoreController == null)
        { 
            // Begin to configure our connection to Purchasing
            Debug.Log("--start InitializePurchasing");
            InitializePurchasing();
        }
    }

    public void Remove_Ads()
    {
        BuyProductID(kProductIDRemoveAD);
    }

    /// <summary>
    /// Only "1" counts as success; any other string takes the failure path. ProcessPurchase and
    /// OnPurchaseFailed both call this with "1".
    /// </summary>
    public void remove_ads_cb(string result)
    {
        Debug.Log("IAP remove_ads_cb " + result);
        BuyCallback.instance.LoadingInactive();
        if(result.Equals("1"))
        {
            BuyCallback.instance.remove_ads_success();
            if (removeADButton != null)
            {
                Debug.Log("IAP remove button ");
                removeADButton.gameObject.SetActive(false);
            }
            if (restoreButton != null)
            {
                restoreButton.gameObject.SetActive(false);
            }
        }else{
            BuyCallback.instance.remove_ads_fail();
        }
    }

    /// <summary>
    /// The result string is only logged; every call is treated as a failure.
    /// </summary>
    public void buy_fail_cb(string result)
    {
        Debug.Log("IAP fail " + result);
        BuyCallback.instance.LoadingInactive();
        BuyCallback.instance.BuyFail();
    }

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
        // Add a product to sell / restore by way of its identifier, associating the general identifier
        // with its store-specific identifiers.

        builder.AddProduct(kProductIDRemoveAD, ProductType.NonConsumable);
        // Each completed purchase of a consumable grants one tool in ProcessPurchase.
        builder.AddProduct(kProductIDRefreshItem, ProductType.Consumable);
        builder.AddProduct(kProductIDCrossMatchItem, ProductType.Consumable);

        // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
        // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }


    /// <summary>
    /// OnInitialized sets both references together, so a null means initialisation has not finished
    /// or has failed.
    /// </summary>
    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void BuyRefreshItem()
    {
        // Buy the consumable product using its general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID(kProductIDRefreshItem);
    }

    public void BuyCrossMatchItem()
    {
        // Buy the consumable product using its general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID(kProductIDCrossMatchItem);
    }

    void BuyProductID(string productId)
    {
        Debug.LogFormat("-productId {0}", productId);
        // The loading indicator is shown before any check, so every failure branch below must hide
        // it again.
        BuyCallback.instance.LoadingActive();
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing 
            // system's products collection.
            Product product = m_StoreController.products.WithID(productId);
            Debug.LogFormat("-BuyProductID {0}", product.definition.id);
            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                // asynchronously.
                m_StoreController.InitiatePurchase(product);
            }
            // Otherwise ...
            else
            {
                // ... report the product look-up failure situation  
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                BuyCallback.instance.BuyFail();
                BuyCallback.instance.LoadingInactive();
            }
        }
        // Otherwise ...
        else
        {
            // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
            // retrying initiailization.
            Debug.Log("BuyProductID FAIL. Not initialized.");
            BuyCallback.instance.BuyFail();
            BuyCallback.instance.LoadingInactive();
        }
    }

    // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
    // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
    public void Restore_IAP()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            // Restoring never shows the loading indicator, so there is nothing to hide here.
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
            apple.RestoreTransactions((result) => {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        // Otherwise ...
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    // --- IStoreListener
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        Debug.Log("OnInitialized: PASS");
        BuyCallback.instance.LoadingInactive();
        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;
    }


    /// <summary>
    /// The references stay null, so later buys report BuyFail. Initialisation is tried again only
    /// when another IAP runs Start.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }


    /// <summary>
    /// Returning Complete tells the store the purchase has been delivered, so it is not sent again
    /// at the next launch.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // The remove-ads product has been purchased by this user.
        if (String.Equals(args.purchasedProduct.definition.id, kProductIDRemoveAD, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            remove_ads_cb("1");
        }
        // Or ... the refresh tool has been purchased by this user.
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDRefreshItem, StringComparison.Ordinal))
        {
            BuyCallback.instance.LoadingInactive();
            BuyCallback.instance.BuySuccess();

            // The tool goes to the screen whose mode flag is set, and that flag is then cleared.
            // With neither flag set, the purchase completes without granting a tool.
            if(ButtonManagerOfEndlessMode.isEndlessMode)
            {
                ButtonManagerOfEndlessMode.Instance.AddResetToolButtonCount();
                ButtonManagerOfEndlessMode.isEndlessMode = false;
            }

            if(ButtonManagerOfChallengeMode.isChallengeMode)
            {
                ButtonManagerOfChallengeMode.Instance.AddResetToolButtonCount();
                ButtonManagerOfChallengeMode.isChallengeMode = false;
            }

        }
        // Or ... the cross match tool has been purchased by this user.
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDCrossMatchItem, StringComparison.Ordinal))
        {
            BuyCallback.instance.LoadingInactive();
            BuyCallback.instance.BuySuccess();

            if (ButtonManagerOfEndlessMode.isEndlessMode)
            {
                ButtonManagerOfEndlessMode.Instance.AddCrossToolBtnCount();
                ButtonManagerOfEndlessMode.isEndlessMode = false;
            }

            if(ButtonManagerOfChallengeMode.isChallengeMode)
            {
                ButtonManagerOfChallengeMode.Instance.AddCrossToolBtnCount();
                ButtonManagerOfChallengeMode.isChallengeMode = false;
            }
        }
        // Or ... an unknown product has been purchased by this user.
        else 
        {
            // An unknown product is still returned as Complete below, so the store will not offer
            // it again.
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
            BuyCallback.instance.BuyFail();
            BuyCallback.instance.LoadingInactive();
        }

        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
    }


    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));

        //for remove_ads's warning.
        if (product.definition.storeSpecificId.Equals(IAP.kProductIDRemoveAD) &&
            failureReason.ToString().Equals(PurchaseFailureReason.DuplicateTransaction.ToString()) &&
            !AdsManager.instance.ad_removed)
        {
            remove_ads_cb("1");
        }
        // Hidden on every failure, including the remove-ads case above.
        BuyCallback.instance.LoadingInactive();
    }
}
