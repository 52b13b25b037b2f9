/*
 * Registers each product of PhoenixIAPModel.iapList for the running platform with Unity IAP and
 * keeps the controller it hands back. A purchase is always for PhoenixIAPModel.CurrentProductID,
 * and when the store delivers it, CurrentPurchaseType picks which PhoenixIAP method is told.
 * Restore and price lookups read the same controller and fall back when it is not ready.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// The store: it offers PhoenixIAPModel's products, buys PhoenixIAPModel.CurrentProductID and tells
/// PhoenixIAP what was bought or restored.
/// </summary>
public class PhoenixIAPManager : Singleton<PhoenixIAPManager>, IStoreListener
{
    IStoreController controller;

    void Start()
    {
        ConfigurationBuilder builder = ConfigurationBuilder.Instance();
        foreach (IAPDetails item in PhoenixIAPModel.iapList)
        {
            // Every platform other than Android, the editor included, takes the iOS id and type.
            bool android = Application.platform == RuntimePlatform.Android;
            string id = android ? item.Android_ProductId : item.iOS_ProductId;
            // An item without an id for this platform is left out of the store, so it cannot be
            // bought, and GetPrices gives RemoveAdsPrice for it.
            if (id != string.Empty)
            {
                builder.AddProduct(id, android ? item.Android_ProductType : item.iOS_ProductType);
            }
        }
        // Initialisation finishes later; until OnInitialized runs, controller is null, and
        // PurchaseItem, RestorePurchases and GetPrices each check for that.
        UnityPurchasing.Initialize(this, builder);
    }

    public void OnInitialized(IStoreController storeController)
    {
        controller = storeController;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        PhoenixLogger.PhoenixError("Store not available: " + error);
    }

    public void PurchaseItem()
    {
        if (controller == null)
        {
            PhoenixLogger.PhoenixError("Store not available");
            return;
        }
        // The product comes from PhoenixIAPModel, not from a parameter, so CurrentProductID and
        // CurrentPurchaseType must be set before this call.
        controller.InitiatePurchase(PhoenixIAPModel.CurrentProductID);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        // The handler is chosen by the current purchase type, not by the product in e; None calls
        // nothing, and any type other than the four named here goes to BunchDone.
        PhoenixIAPModel.TypePurchase type = PhoenixIAPModel.CurrentPurchaseType;
        if (type == PhoenixIAPModel.TypePurchase.Adblock)
        {
            PhoenixIAP.Instance.AdblockDone(false);
        }
        else if (type == PhoenixIAPModel.TypePurchase.UnlockAll)
        {
            PhoenixIAP.Instance.UnlockAllDone(false);
        }
        else if (type == PhoenixIAPModel.TypePurchase.Pro)
        {
            PhoenixIAP.Instance.ProDone(false);
        }
        else if (type == PhoenixIAPModel.TypePurchase.VVIP)
        {
            PhoenixIAP.Instance.VVIPDone(false);
        }
        else if (type != PhoenixIAPModel.TypePurchase.None)
        {
            PhoenixIAP.Instance.BunchDone();
        }
        // Complete tells Unity IAP the purchase is handled, so it is not delivered again.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        PhoenixLogger.PhoenixError("Purchase failed: " + PhoenixIAPModel.CurrentProductID + " " + reason);
    }

    /// <summary>
    /// Hands the ids of the owned products, comma-joined, to PhoenixIAP.
    /// </summary>
    public void RestorePurchases()
    {
        // For example, owned products a and b give a,b; a store that never initialised gives an
        // empty text.
        string owned = controller == null ? string.Empty
            : string.Join(",", controller.products.all.Where(p => p.hasReceipt).Select(p => p.definition.id));
        PhoenixIAP.Instance.RestorePurchaseDone(owned);
    }

    /// <summary>
    /// The store's price text for the product, else PhoenixIAPModel.RemoveAdsPrice.
    /// </summary>
    public string GetPrices(string productId)
    {
        Product product = controller == null ? null : controller.products.WithID(productId);
        // A missing product, a store that is not ready and an empty price text all give the same
        // fallback.
        if (product == null || product.metadata.localizedPriceString == string.Empty)
        {
            return PhoenixIAPModel.RemoveAdsPrice;
        }
        return product.metadata.localizedPriceString;
    }
}
