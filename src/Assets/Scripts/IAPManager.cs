using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Unity IAP listener for one non-consumable product. A completed purchase calls MainMenu on this
/// same GameObject.
/// </summary>
public class IAPManager : MonoBehaviour, IStoreListener
{
    public static string kProductIDNoAds = "no_ads";

    private IStoreController m_StoreController;
    private IExtensionProvider m_StoreExtensionProvider;

    void Start()
    {
        // Skips initializing again once the store has answered.
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
    }

    public void InitializePurchasing()
    {
        ConfigurationBuilder builder = ConfigurationBuilder.Instance();
        builder.AddProduct(kProductIDNoAds, ProductType.NonConsumable);
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        // Both are set together in OnInitialized. Until then, buying and restoring only log.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void BuyNoAds()
    {
        if (!IsInitialized())
        {
            Debug.Log("BuyNoAds FAIL. Not initialized.");
            return;
        }
        Product product = m_StoreController.WithID(kProductIDNoAds);
        // An unknown or unavailable product is ignored without a message.
        if (product != null && product.availableToPurchase)
        {
            m_StoreController.InitiatePurchase(product);
        }
    }

    public void RestorePurchases()
    {
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }
        m_StoreExtensionProvider.RestoreTransactions((result) =>
        {
            Debug.Log("RestorePurchases continuing: " + result);
        });
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if (args.purchasedProduct.id == kProductIDNoAds)
        {
            GetComponent<MainMenu>().NoAdsHandler();
        }
        // Every transaction is reported complete, including other product IDs, so the store does
        // not deliver it again.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log("OnPurchaseFailed: " + product.id + ", " + failureReason);
    }
}
