/*
 * Sets up Unity IAP with one non-consumable product and records a purchase in PlayerPrefs under
 * noAdsBought, storing 2 once it is bought. Initialization is asynchronous: Start calls
 * UnityPurchasing.Initialize, and OnInitialized later stores the controller and extensions in
 * static fields that outlive scene loads. Buying, restoring and the receipt check in CheckProd all
 * depend on those fields. A completed purchase reloads Main Scene so BuyNoAds reads the new flag.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;

public class IAPManager : MonoBehaviour, IStoreListener
{
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;
    private static string NOADS = "noads";

    public static string noAdsBought = "noAdsBought";

    /// <summary>
    /// Set in Awake to whichever instance woke last; BuyNoAds starts purchases through it.
    /// </summary>
    public static IAPManager Instance { get; set; }

    private BuyNoAds buyNoAds;

    private BallCount bc;

    private void Awake()
    {
        Instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        buyNoAds = FindObjectOfType<BuyNoAds>();
        bc = FindObjectOfType<BallCount>();
        // Because the controller is static, initialization starts only while no earlier scene has
        // received a controller.
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }

        CheckProd();
    }

    /// <summary>
    /// Acts only in Main Scene and only after initialization has finished. A receipt for the
    /// product hides ads and stores 2; otherwise ads are shown. On the first Start the controller
    /// is usually still null, because initialization reports back later, so nothing happens then.
    /// </summary>
    public void CheckProd()
    {
        if (SceneManager.GetActiveScene().name == "Main Scene")
        {
            Debug.Log("Reciept Check!");
            if (m_StoreController != null)
            {
                var product = m_StoreController.products.WithID(NOADS);

                if (product != null && product.hasReceipt)
                {
                    Debug.Log("Remove ads!");
                    buyNoAds.DeactivateAds();
                    PlayerPrefs.SetInt(noAdsBought, 2);
                }
                else
                {
                    Debug.Log("User hasn't purchased package!");
                    buyNoAds.ActivateAds();
                }
            }
        }
    }

    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(NOADS, ProductType.NonConsumable);

        UnityPurchasing.Initialize(this, builder);
    }

    bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void BuyNoAds()
    {
        BuyProductID(NOADS);
    }



    /// <summary>
    /// Logs and does nothing if the store is not initialized or the product is missing or
    /// unavailable; the outcome arrives later in ProcessPurchase or OnPurchaseFailed.
    /// </summary>
    void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);

            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    public void RestorePurchases()
    {
        // If we haven't set up the Unity Purchasing reference
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");

            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();

            // Once restoring finishes, the flag is cleared to 0 and Main Scene is reloaded;
            // CheckProd in that scene stores 2 again if the product has a receipt.
            apple.RestoreTransactions((result) =>
            {
                PlayerPrefs.SetInt(noAdsBought, 0);

                SceneManager.LoadScene("Main Scene");
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");

        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }


    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    /// <summary>
    /// Returning Complete tells Unity IAP the purchase is finished. An unrecognized product is only
    /// logged, but it is still completed.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if (string.Equals(args.purchasedProduct.definition.id, NOADS, System.StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            PlayerPrefs.SetInt(noAdsBought, 2);
            SceneManager.LoadScene("Main Scene");
        }
        else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}
