/*
 * Shows a pop-up that offers ad removal with its duration and price, and handles the pop-up's two
 * buttons. Before the texts are filled, the price is refreshed from the IAP manager for the first
 * Adblock product in the list. With no such product, the last stored RemoveAdsPrice is shown. Both
 * buttons store the current time in InterstitialTimeTicks before the panel is hidden, and the
 * remove button also calls CommonScript.ActivateAdblock.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using AlneZo;

public class PhoenixAdblock : MonoBehaviour
{
    #region Variables
    public static PhoenixAdblock Instance;
    public GameObject PhoenixAdblockPanel;
    public Text OrBottomtext;
    public Text OrTopText;
    #endregion
    #region Unity Methods
    void Awake()
    {
        Instance = this;
    }

    public void ShowAdblockPopUp()
    {
        var IAPDetailsList = PhoenixIAPModel.iapList.Where(a => a.Type == PhoenixIAPModel.TypePurchase.Adblock).ToList();
        if (IAPDetailsList.Count > 0)
        {
            PhoenixIAPModel.RemoveAdsPrice = PhoenixIAPManager.Instance.GetPrices(IAPDetailsList.First().ProductId);
        }

        // AdblockSec is converted to a number of seconds, and GetRealTimeFromTotalSeconds formats
        // it for display.
        OrTopText.text = "After official release, only disable Ads for " + PhoenixAdsModel.GetRealTimeFromTotalSeconds(System.Convert.ToDouble(PhoenixAdsModel.AdblockSec));
        string Price = "for only " + PhoenixIAPModel.RemoveAdsPrice;

        // A non-empty color wraps the price in a rich text tag; for example "#FF0000" gives
        // <color=#FF0000>for only ...</color>.
        if (PhoenixIAPModel.PhoenixAdblockColor != string.Empty)
            Price = "<color=" + PhoenixIAPModel.PhoenixAdblockColor + ">for only " + PhoenixIAPModel.RemoveAdsPrice + "</color>";
        OrBottomtext.text = Price;
        PhoenixAdblockPanel.SetActive(true);
    }
    public void RemoveAdsButton()
    {
        PhoenixSound.Instance.ButtonClickSound();
        PhoenixAdblockPanel.SetActive(false);
        // Stamping the current ticks here, and in CloseButton, records when the pop-up was
        // dismissed.
        PhoenixAdsModel.InterstitialTimeTicks = System.DateTime.Now.Ticks.ToString();
        CommonScript.Instance.ActivateAdblock();
    }
    public void CloseButton()
    {
        PhoenixSound.Instance.ButtonClickSound();
        PhoenixAdsModel.InterstitialTimeTicks = System.DateTime.Now.Ticks.ToString();
        PhoenixAdblockPanel.SetActive(false);
    }
    #endregion
}
