/*
 * Shows a Google Mobile Ads unified native ad in a Unity UI panel. RequestNativeAd builds a
 * loader; the loaded and failed callbacks only update fields and schedule retries. Update later
 * copies the ad's texts and textures into the assigned objects and registers them with the ad. The
 * OneTime type also refreshes itself on a timer and on app resume. A click is reported to
 * PhoenixAds only when the app resumes after AdsClick was called.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PhoenixNativeAds : MonoBehaviour
{
    /// <summary>
    /// Set by the loaded callback and cleared by Update, which then fills the UI from appUnifiedAd.
    /// </summary>
    bool isAdLoaded;
    bool isOneTimeAdsLoaded;
    /// <summary>
    /// Seconds left before a OneTime refresh; reset to PhoenixAdsModel.NativeRefreshSec after each
    /// request or load result.
    /// </summary>
    float NativeBannerTimer = 60;
    /// <summary>
    /// Guards the OneTime timer so it sends only one request until a load result or a resume resets
    /// it.
    /// </summary>
    bool IsOneTimeUpdate;
    bool isColliderClick;

    UnifiedNativeAd appUnifiedAd;
    AdLoader adLoader;

    public GameObject LogoImage;
    public GameObject AdChoiceLogoImage;
    public GameObject BodyText;
    public GameObject HeadlineText;
    public GameObject PriceText;
    public GameObject CallToActionText;
    public GameObject AdsPanel;
    public Canvas canvas;
    public PhoenixAdsModel.NativeAdsType type;

    private void Awake()
    {
        // Only an object with a canvas is kept across scene loads, and its canvas is pointed at
        // the current main camera.
        if (canvas != null)
        {
            canvas.worldCamera = Camera.main;
            DontDestroyOnLoad(gameObject);
        }
        if (AdsPanel != null)
        {
            AdsPanel.SetActive(false);
        }
    }

    public void RequestBanner()
    {
        if (type == PhoenixAdsModel.NativeAdsType.OneTime)
        {
            IsOneTimeUpdate = false;
            NativeBannerTimer = PhoenixAdsModel.NativeRefreshSec;
            RequestNativeAd();
        }
    }

    private void OnEnable()
    {
        SceneManager.sceneLoaded += SceneManager_sceneLoaded;
    }

    private void OnDisable()
    {
        SceneManager.sceneLoaded -= SceneManager_sceneLoaded;
    }

    /// <summary>
    /// A newly loaded scene brings its own main camera, so the canvas camera is refreshed after
    /// each load.
    /// </summary>
    void SceneManager_sceneLoaded(Scene arg0, LoadSceneMode arg1)
    {
        if (canvas != null)
        {
            canvas.worldCamera = Camera.main;
        }
    }

    void Update()
    {
        // UI objects are changed here, in Update on the main thread, rather than inside the ad
        // callback.
        if (isAdLoaded)
        {
            isAdLoaded = false;
            StartCoroutine(GetIconTexture());
            StartCoroutine(GetAdChoicesLogoTexture());
            BodyText.GetComponent<Text>().text = appUnifiedAd.GetBodyText();
            HeadlineText.GetComponent<Text>().text = appUnifiedAd.GetHeadlineText();
            PriceText.GetComponent<Text>().text = appUnifiedAd.GetPrice();
            CallToActionText.GetComponent<Text>().text = appUnifiedAd.GetCallToActionText();

            if (AdsPanel != null)
            {
                AdsPanel.SetActive(true);
            }

            appUnifiedAd.RegisterBodyTextGameObject(BodyText);
            appUnifiedAd.RegisterHeadlineTextGameObject(HeadlineText);
            appUnifiedAd.RegisterPriceGameObject(PriceText);
            appUnifiedAd.RegisterCallToActionGameObject(CallToActionText);
        }

        if (isOneTimeAdsLoaded && type == PhoenixAdsModel.NativeAdsType.OneTime)
        {
            NativeBannerTimer = NativeBannerTimer - Time.deltaTime;
            // The cast truncates, so the refresh fires once the timer falls below 1: with 0.7
            // seconds left, (int)0.7 is 0.
            if ((int)NativeBannerTimer <= 0 && !IsOneTimeUpdate)
            {
                IsOneTimeUpdate = true;
                RequestNativeAd();
            }
        }
    }

    System.Collections.IEnumerator GetIconTexture()
    {
        Texture2D iconTexture = appUnifiedAd.GetIconTexture();
        yield return new WaitForFixedUpdate();
        LogoImage.GetComponent<RawImage>().texture = iconTexture;
        appUnifiedAd.RegisterIconImageGameObject(LogoImage);
    }

    System.Collections.IEnumerator GetAdChoicesLogoTexture()
    {
        Texture2D adchoiceTexture = appUnifiedAd.GetAdChoicesLogoTexture();
        yield return new WaitForFixedUpdate();
        AdChoiceLogoImage.GetComponent<RawImage>().texture = adchoiceTexture;
        appUnifiedAd.RegisterAdChoicesLogoGameObject(AdChoiceLogoImage);
    }

    public void RequestNativeAd()
    {
        // While offline, the request is retried every five seconds until the device is reachable.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Invoke(nameof(RequestNativeAd), 5);
            return;
        }

        // With no Google native ad ID configured, the method returns without scheduling a retry.
        if (AlneZo.PhoenixAds.Instance.CurrentAdsId(PhoenixAdsModel.AdsType.Native, PhoenixAdsModel.AdNetwork.Google) == string.Empty)
        {
            return;
        }

        // The panel is hidden while loading only if no OneTime ad has loaded yet, so an existing
        // OneTime ad stays visible during its refresh.
        if (!isOneTimeAdsLoaded && AdsPanel != null)
        {
            AdsPanel.SetActive(false);
        }

        // A new AdLoader is built for every request, with both callbacks attached to it.
        adLoader = new AdLoader.Builder(AlneZo.PhoenixAds.Instance.CurrentAdsId(PhoenixAdsModel.AdsType.Native, PhoenixAdsModel.AdNetwork.Google))
            .ForUnifiedNativeAd()
            .Build();
        adLoader.OnUnifiedNativeAdLoaded += HandleUnifiedNativeAdLoaded;
        adLoader.OnAdFailedToLoad += AdLoader_OnAdFailedToLoad;
        adLoader.LoadAd(AlneZo.PhoenixAds.CreateAdRequest());
    }

    private void AdLoader_OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
    {
        PhoenixLogger.PhoenixLog("The Message is : " + e.Message);
        if (type == PhoenixAdsModel.NativeAdsType.OneTime)
        {
            IsOneTimeUpdate = false;
            NativeBannerTimer = PhoenixAdsModel.NativeRefreshSec;
            isOneTimeAdsLoaded = false;
        }
        // Any failure, for either type, schedules another request in 60 seconds.
        Invoke(nameof(RequestNativeAd), 60);
    }

    private void HandleUnifiedNativeAdLoaded(object sender, UnifiedNativeAdEventArgs e)
    {
        if (type == PhoenixAdsModel.NativeAdsType.OneTime)
        {
            IsOneTimeUpdate = false;
            NativeBannerTimer = PhoenixAdsModel.NativeRefreshSec;
            isOneTimeAdsLoaded = true;
            PhoenixLogger.PhoenixLog("Request complete");
        }
        appUnifiedAd = e.nativeAd;
        isAdLoaded = true;
    }

    public void AdsClick()
    {
        isColliderClick = true;
    }

    private void OnApplicationPause(bool pause)
    {
        if (!pause)
        {
            // On resume, a OneTime ad restarts its timer and requests a new ad at once.
            if (type == PhoenixAdsModel.NativeAdsType.OneTime)
            {
                IsOneTimeUpdate = false;
                NativeBannerTimer = PhoenixAdsModel.NativeRefreshSec;
                PhoenixLogger.PhoenixLog("Resume time");
                RequestNativeAd();
            }
        }

        // A click counts only when the app returns to the foreground after AdsClick. The flag is
        // then cleared, so each click is reported once.
        if (!pause && isColliderClick)
        {
            AdsFinalClicked();
            isColliderClick = false;
        }
    }

    void AdsFinalClicked()
    {
        if (type == PhoenixAdsModel.NativeAdsType.OneTime)
        {
            // OneTime ads report this object's name; other types report the panel's name, so
            // AdsPanel must be set for them.
            PhoenixAdsModel.NativeClickedGameobjectName = gameObject.name;
        }
        else
        {
            PhoenixAdsModel.NativeClickedGameobjectName = AdsPanel.name;
        }
        AlneZo.PhoenixAds.Instance.AdsClick();
    }
}
