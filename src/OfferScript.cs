/*
 * Drives a timed offer panel. Opening or closing it first gives a ready interstitial ad the chance
 * to play; otherwise the matching Done method runs at once. Whether an offer is live depends on
 * PhoenixOfferModel.ValidOffer, a tick count compared with the current local time. While the panel
 * is visible, Update rewrites the countdown text every frame. Other scripts reach the component
 * through the static Instance set in Awake.
 */
using AlneZo;
using UnityEngine;
using UnityEngine.UI;

public class OfferScript : MonoBehaviour
{
    public static OfferScript Instance;
    public GameObject OfferPanel;
    public Text OfferEndTimeText, OfferPerText, OfferMessageText;
    #region Unity Methods
    void Awake()
    {
        Instance = this;
    }
    public void ShowOfferUI()
    {
        PhoenixSound.Instance.ButtonClickSound();
        // When an ad is ready, this path records the screen type and requests the ad, but does not
        // call ShowOfferUIDone itself.
        if (PhoenixAds.Instance.IsInterstrialAdsReadyForOpenClose())
        {
            PhoenixInterstrialOpenClose.CurrentScreenSet(PhoenixInterstrialOpenClose.ScreenTypes.OfferUIOpen);
            PhoenixAds.Instance.InterstitialAds(false);
        }
        else
            ShowOfferUIDone();
    }
    public void ShowOfferUIDone()
    {
        OfferPerText.text = "+" + PhoenixOfferModel.Multiplycoin;
        OfferMessageText.text = PhoenixOfferModel.Message;
        OfferPanel.SetActive(true);
    }
    public void CloseOfferUI()
    {
        PhoenixSound.Instance.ButtonClickSound();
        if (PhoenixAds.Instance.IsInterstrialAdsReadyForOpenClose())
        {
            PhoenixInterstrialOpenClose.CurrentScreenSet(PhoenixInterstrialOpenClose.ScreenTypes.OfferUIClose);
            PhoenixAds.Instance.InterstitialAds(false);
        }
        else
            CloseOfferUIDone();
    }

    public void CloseOfferUIDone()
    {
        OfferPanel.SetActive(false);
        // Random.Range with int arguments excludes the upper bound, so Rand is 0, 1 or 2, and a
        // notification is registered on one roll in three.
        if (PhoenixRemoveAdsPopModel.isRemovePopUpShow)
        {
            int Rand = Random.Range(0, 3);
            if (Rand == 1)
                Singleton<PhoenixNotification>.Instance.RegisterNotification();
        }
    }
    public bool IsOffer()
    {
        // An empty string or "0" means no offer; any other value is parsed as a long and compared
        // as ticks.
        if (PhoenixOfferModel.ValidOffer == string.Empty || PhoenixOfferModel.ValidOffer == "0")
            return false;
        // Example: a stored value one hour ahead of now (36,000,000,000 ticks later) returns true
        // until that hour has passed.
        if (System.Convert.ToInt64(PhoenixOfferModel.ValidOffer) > System.DateTime.Now.Ticks)
            return true;
        return false;
    }
    void Update()
    {
        if (OfferPanel.activeSelf)
            OfferEndTimeText.text = "Expire in " + OfferEndTimer();
    }
    public string OfferEndTimer()
    {

        // ValidOffer is read as a tick count; Update calls this on every frame while the panel is
        // active.
        System.DateTime time = new System.DateTime(System.Convert.ToInt64(PhoenixOfferModel.ValidOffer));
        System.TimeSpan span = time.Subtract(System.DateTime.Now);
        // A passed expiry counts as no time left.
        if (span < System.TimeSpan.Zero)
            span = System.TimeSpan.Zero;
        // Under a full day the result shows hours, minutes and seconds, so 5h 3m 9s gives
        // 05H:03M:09S. From one day up, the partial day is rounded up, so 1 day 2 hours shows 2
        // days.
        if (span.Days == 0)
            return string.Format("{0:D2}H:{1:D2}M:{2:D2}S", span.Hours, span.Minutes, span.Seconds);
        return (span.Days + 1) + " days";
    }
    #endregion

    #region Offer Show Condition Checking
    /// <summary>
    /// True only when the platform flag is set and IsOffer finds a live offer.
    /// </summary>
    public bool isCheckPopShow()
    {
        if (PhoenixOfferModel.IsThisPlatformShow && IsOffer())
            return true;
        return false;
    }

    public bool isCheckStore()
    {
        if (PhoenixOfferModel.IsThisPlatformShow && IsOffer())
            return true;
        return false;
    }
    public void StoreButton()
    {
        PhoenixSound.Instance.ButtonClickSound();
        // Only hides the panel, with no ad check.
        OfferPanel.SetActive(false);
    }
    #endregion

}
