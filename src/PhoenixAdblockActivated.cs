/*
 * Shows a pop-up reporting that ad removal is active for a given duration. It uses the same price
 * refresh and optional color tag as the PhoenixAdblock pop-up. The remove button calls
 * CommonScript.ActivateAdblock before hiding the panel, and neither button touches
 * InterstitialTimeTicks. Other scripts reach the component through the static Instance set in
 * Awake.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using AlneZo;

public class PhoenixAdblockActivated : MonoBehaviour
{
    #region Variables
    public static PhoenixAdblockActivated Instance;
    public GameObject PhoenixAdblockPanel;
    public Text OrToptext;
    public Text OrBottomtext;
    #endregion
    #region Unity Methods
    void Awake()
    {
        Instance = this;
    }
    
    public void ShowAdblockPopUp()
    {
        // Only the first Adblock product's price is fetched; if there is none, the stored
        // RemoveAdsPrice is kept.
        var IAPDetailsList = PhoenixIAPModel.iapList.Where(a => a.Type == PhoenixIAPModel.TypePurchase.Adblock).ToList();
        if (IAPDetailsList.Count > 0)
        {
            PhoenixIAPModel.RemoveAdsPrice = PhoenixIAPManager.Instance.GetPrices(IAPDetailsList.First().ProductId);
        }
        OrToptext.text = "Remove Ads purchase is activated for " + PhoenixAdsModel.GetRealTimeFromTotalSeconds(System.Convert.ToDouble(PhoenixAdsModel.AdblockSec));
        string Price = "for only " + PhoenixIAPModel.RemoveAdsPrice;
        // A non-empty color setting wraps the whole price phrase in a rich text color tag.
        if (PhoenixIAPModel.PhoenixAdblockColor != string.Empty)
            Price = "<color=" + PhoenixIAPModel.PhoenixAdblockColor + ">for only " + PhoenixIAPModel.RemoveAdsPrice + "</color>";
        OrBottomtext.text = Price;
        PhoenixAdblockPanel.SetActive(true);
    }
    public void RemoveAdsButton()
    {
        PhoenixSound.Instance.ButtonClickSound();
        // Ad removal is activated before the panel is hidden.
        CommonScript.Instance.ActivateAdblock();
        PhoenixAdblockPanel.SetActive(false);
    }
    public void CloseButton()
    {
        PhoenixSound.Instance.ButtonClickSound();
        PhoenixAdblockPanel.SetActive(false);
    }
    #endregion
}
