/*
 * Keeps the game's ad setup as static state and relays ad events to listeners. SetData reads the
 * stored ads JSON, or a built-in default string, and writes it back. It reads the testing-device
 * JSON to decide test mode, then copies the Android or iOS section into the shared active fields
 * that other code reads. Afterwards it starts the Unity Advertisement library when online and asks
 * PhoenixAds.Instance for video ads, so SetData has to run before those fields are used. The
 * handler methods only raise the matching static events, giving ad callbacks one place to report
 * to.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using GoogleMobileAds.Api;
using AlneZo;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Every member is static, so there is one copy of this configuration per process, and each SetData
/// call overwrites the active values.
/// </summary>
public class PhoenixAdsModel
{
    /// <summary>
    /// Sent with every load, open, click, close and failure event so subscribers can tell which
    /// network raised it.
    /// </summary>
    public enum AdNetwork
    {
        None,
        Facebook,
        Unity,
        Google
    }

    public enum AdsType
    {
        Banner,
        Interstitial,
        Video,
        AppId,
        Native
    }

    public enum NativeAdsType
    {
        Banner,
        StoreCard,
        OneTime
    }

    #region Testing Devices
    /// <summary>
    /// Stays false unless SetData finds this device's id in the testing JSON's Devices list. In
    /// that case it is parsed from that JSON's IsTest value and passed to Advertisement.Initialize
    /// as the test-mode flag.
    /// </summary>
    public static bool IsTest = false;
    /// <summary>
    /// Parsed testing-device JSON from the last SetData call. Until then it is a default struct
    /// whose arrays are null.
    /// </summary>
    public static RootTestingDeviceObject dataTesting;
    #endregion

    #region Loader

    /// <summary>
    /// Each event starts with an empty delegate, so the handler methods below can invoke it without
    /// a null check even when nothing has subscribed. Listeners attach with += and detach with -=.
    /// </summary>
    public static event Action<AdNetwork> BannerAdsLoad = delegate { };

    public static event Action<AdNetwork> BannerAdsOpen = delegate { };

    public static event Action<AdNetwork> BannerAdsClicked = delegate { };

    public static event Action<AdNetwork> BannerAdsClosed = delegate { };

    /// <summary>
    /// Failure events also carry the message text that the reporting code passes to the handler.
    /// </summary>
    public static event Action<AdNetwork, string> BannerAdsFailed = delegate { };

    public static event Action<AdNetwork> InterstitialAdsLoad = delegate { };

    public static event Action<AdNetwork> InterstitialAdsOpen = delegate { };

    public static event Action<AdNetwork> InterstitialAdsClicked = delegate { };

    public static event Action<AdNetwork> InterstitialAdsClosed = delegate { };

    public static event Action<AdNetwork, string> InterstitialAdsFailed = delegate { };

    public static event Action<AdNetwork> VideoAdsLoad = delegate { };

    public static event Action<AdNetwork> VideoAdsOpen = delegate { };

    public static event Action<AdNetwork> VideoAdsStart = delegate { };

    public static event Action<AdNetwork> VideoAdsClicked = delegate { };

    public static event Action<AdNetwork> VideoAdsRewarded = delegate { };

    public static event Action<AdNetwork> VideoAdsClosed = delegate { };

    public static event Action<AdNetwork> VideoAdsShow = delegate { };

    public static event Action<AdNetwork, string> VideoAdsFailed = delegate { };

    /// <summary>
    /// Carries only a text message, not a network, and is raised by VideoAdsHandlerStatusContent.
    /// </summary>
    public static event Action<string> VideoAdsStatusContent = delegate { };

    public enum VideoType
    {
        None,
        AddHint,
        Addvideo
    }

    public static VideoType VType = VideoType.None;

    #endregion

    #region Native

    public static string NativeClickedGameobjectName = string.Empty;

    #endregion

    #region Android Market Ids

    /// <summary>
    /// Built-in per-platform ad unit ids are read from ColorData. Here they only feed
    /// DefaultString, the fallback JSON used when nothing is stored, so stored JSON takes priority
    /// over them.
    /// </summary>
    private static string Google_Android_BannerId = ColorData.GoogleAndroidBannerId;
    private static string Google_Android_InterstrialId = ColorData.GoogleAndroidInterstitialId;
    private static string Google_Android_VideoId = ColorData.GoogleAndroidVideoId;
    /// <summary>
    /// Native ids start empty, so the fallback JSON carries empty native ids for both platforms.
    /// </summary>
    private static string Google_Android_NativeId = string.Empty;

    private static string Google_iOS_BannerId = ColorData.GoogleIosBannerId;
    private static string Google_iOS_InterstrialId = ColorData.GoogleIosInterstitialId;
    private static string Google_iOS_VideoId = ColorData.GoogleIosVideoId;
    private static string Google_iOS_NativeId = string.Empty;

    /// <summary>
    /// Test ids are not part of DefaultString or the stored JSON. SetData copies the set for the
    /// running platform straight into the Google_Test_* fields.
    /// </summary>
    private static string Google_Test_Android_BannerId = ColorData.GoogleTestAndroidBannerId;
    private static string Google_Test_Android_InterstrialId = ColorData.GoogleTestAndroidInterstitialId;
    private static string Google_Test_Android_VideoId = ColorData.GoogleTestAndroidVideoId;
    private static string Google_Test_Android_NativeId = ColorData.GoogleTestAndroidNativeId;

    private static string Google_Test_iOS_BannerId = ColorData.GoogleTestIosBannerId;
    private static string Google_Test_iOS_InterstrialId = ColorData.GoogleTestIosInterstitialId;
    private static string Google_Test_iOS_VideoId = ColorData.GoogleTestIosVideoId;
    private static string Google_Test_iOS_NativeId = ColorData.GoogleTestIosNativeId;

    private static string Unity_Android_GameId = ColorData.UnityAndroidGameId;
    /// <summary>
    /// Android and iOS placement ids both read the same ColorData constant, so changing it affects
    /// both platforms.
    /// </summary>
    private static string Unity_Android_PlacementId = ColorData.UnityPlacementId;

    private static string Unity_iOS_GameId = ColorData.UnityIosGameId;
    private static string Unity_iOS_PlacementId = ColorData.UnityPlacementId;

    #endregion

    #region Android Service Ids

    /// <summary>
    /// These are empty, so the fallback JSON carries empty Facebook ids unless stored data supplies
    /// them.
    /// </summary>
    private static string Facebook_Android_BannerId = string.Empty;
    private static string Facebook_Android_InterstrialId = string.Empty;

    private static string Facebook_iOS_BannerId = string.Empty;
    private static string Facebook_iOS_InterstrialId = string.Empty;

    internal static string Facebook_TestId = ColorData.FacebookTestId;

    #endregion

    #region Application Data

    /// <summary>
    /// The active values from here down are set by SetData from the chosen platform section of the
    /// ads JSON. They keep these initial values until SetData runs, for example NativeRefreshSec is
    /// 60 before any load.
    /// </summary>
    internal static bool Is_Admin_AdsShow = true;

    internal static bool Is_FbTesting = false;
    internal static bool Is_FbPriority = false;
    internal static string Facebook_BannerId = string.Empty;
    internal static string Facebook_InterstrialId = string.Empty;

    internal static string Unity_GameId = string.Empty;
    internal static string Unity_PlacementId = string.Empty;

    internal static string Google_BannerId = string.Empty;
    internal static string Google_InterstrialId = string.Empty;
    internal static string Google_VideoId = string.Empty;
    internal static string Google_NativeId = string.Empty;

    internal static string Google_Test_BannerId = string.Empty;
    internal static string Google_Test_InterstrialId = string.Empty;
    internal static string Google_Test_VideoId = string.Empty;
    internal static string Google_Test_NativeId = string.Empty;

    internal static int MiniBannerSec = 0;
    internal static bool Is_PlayScreenBanner = true;
    internal static int MiniInterSec = 0;
    internal static int MiniNativeSec = 0;
    internal static int NativeRefreshSec = 60;
    internal static int AdblockSec = 0;
    internal static int InterIntervalSec = 0;
    internal static int InterPhoenixPopSec = 0;
    internal static int InterClosePhoenixPop = 0;
    internal static int ClickActiveSec = 0;
    internal static int StartInterstrialSec = 0;

    internal static int UnityVideoIntervalSec = 60;
    internal static int GoogleVideoIntervalSec = 60;

    internal static int DailyVideoLimit = 0;
    internal static int GoogleVideoLimit = 0;
    internal static int UnityVideoLimit = 0;
    internal static string CurrentDate = string.Empty;

    internal static int VideoTime = 0;

    #endregion

    #region Android Application Data

    /// <summary>
    /// Android defaults are passed to DefaultValues as the fallback argument for each JSON field
    /// and are also written into DefaultString. Numeric settings are kept as strings because the
    /// JSON fields are strings.
    /// </summary>
    private static bool Is_Android_FbTesting = false;
    private static bool Is_Android_FbPriority = true;

    private static string Android_MiniBannerSec = ColorData.DefaultMiniBannerSec;
    private static bool Is_Android_PlayScreenBanner = true;
    private static string Android_MiniInterSec = ColorData.DefaultMiniInterSec;
    private static string Android_MiniNativeSec = ColorData.DefaultMiniNativeSec;
    private static string Android_NativeRefreshSec = ColorData.DefaultNativeRefreshSec;
    private static string Android_AdblockSec = ColorData.DefaultAdblockSec;
    private static string Android_InterIntervalSec = ColorData.DefaultInterIntervalSec;
    /// <summary>
    /// Several settings reuse another setting's ColorData default, as this one reuses
    /// DefaultMiniNativeSec. Changing such a constant changes every field that shares it, on both
    /// platforms.
    /// </summary>
    private static string Android_InterPhoenixPopSec = ColorData.DefaultMiniNativeSec;

    private static bool Is_Android_Admin_AdsShow = true;
    private static string Android_InterClosePhoenixPop = ColorData.DefaultMiniBannerSec;
    private static string Android_ClickActiveSec = ColorData.DefaultMiniNativeSec;
    private static string Android_StartInterstrialSec = ColorData.DefaultMiniBannerSec;
    private static string Android_UnityVideoIntervalSec = ColorData.DefaultNativeRefreshSec;
    private static string Android_GoogleVideoIntervalSec = ColorData.DefaultNativeRefreshSec;
    private static string Android_DailyVideoLimit = ColorData.DefaultMiniBannerSec;
    private static string Android_VideoTime = ColorData.DefaultMiniNativeSec;

    #endregion

    #region iOS Application Data

    /// <summary>
    /// This block has the same layout as the Android block. Each value feeds the iOS half of
    /// DefaultString and the iOS branch of SetData.
    /// </summary>
    private static bool Is_iOS_FbTesting = false;
    private static bool Is_iOS_FbPriority = true;

    private static string iOS_MiniBannerSec = ColorData.DefaultMiniBannerSec;
    private static bool Is_iOS_PlayScreenBanner = true;
    private static string iOS_MiniInterSec = ColorData.DefaultMiniInterSec;
    private static string iOS_MiniNativeSec = ColorData.DefaultMiniNativeSec;
    private static string iOS_NativeRefreshSec = ColorData.DefaultNativeRefreshSec;
    private static string iOS_AdblockSec = ColorData.DefaultAdblockSec;
    private static string iOS_InterIntervalSec = ColorData.DefaultInterIntervalSec;
    private static string iOS_InterPhoenixPopSec = ColorData.DefaultMiniNativeSec;

    private static bool Is_iOS_Admin_AdsShow = true;
    private static string iOS_InterClosePhoenixPop = ColorData.DefaultMiniBannerSec;
    private static string iOS_ClickActiveSec = ColorData.DefaultMiniNativeSec;
    private static string iOS_StartInterstrialSec = ColorData.DefaultMiniBannerSec;
    private static string iOS_UnityVideoIntervalSec = ColorData.DefaultNativeRefreshSec;
    private static string iOS_GoogleVideoIntervalSec = ColorData.DefaultNativeRefreshSec;
    private static string iOS_DailyVideoLimit = ColorData.DefaultMiniBannerSec;
    private static string iOS_VideoTime = ColorData.DefaultMiniNativeSec;

    #endregion

    #region Other Variable

    /// <summary>
    /// While no start time is set, each read returns the current DateTime ticks as text without
    /// storing them, so two unset reads give different values. Once a value is assigned, that
    /// stored string is returned unchanged.
    /// </summary>
    internal static string GameStartTime
    {
        get
        {
            return string.IsNullOrEmpty(_gameStartTime)
                ? DateTime.Now.Ticks.ToString()
                : _gameStartTime;
        }
        set { _gameStartTime = value; }
    }

    /// <summary>
    /// Follows the same pattern as GameStartTime, backed by _gameInterstitialTime: current ticks
    /// until a value is assigned.
    /// </summary>
    internal static string InterstitialTimeTicks
    {
        get
        {
            return string.IsNullOrEmpty(_gameInterstitialTime)
                ? DateTime.Now.Ticks.ToString()
                : _gameInterstitialTime;
        }
        set { _gameInterstitialTime = value; }
    }


    /// <summary>
    /// SetData sets this from the locally stored KIsAdsShow value, separately from
    /// Is_Admin_AdsShow, which comes from the ads JSON.
    /// </summary>
    internal static bool IsAdsShow = true;
    internal static int GamePlayCounter = 0;
    internal static int isWatchVideoWaitMessage = 0;
    internal static int InterstitialCounter = 0;
    internal static int GamePlayLastInterstitialLoad = 0;
    internal static bool isFirstTimeAdsLoad = false;
    internal static bool isVideoAvailable = true;

    internal static float googleVideoTimer = 0;
    internal static float unityVideoTimer = 0;

    internal static bool isVideoTimerStart = false;

    private static string _gameStartTime;
    private static string _gameInterstitialTime;

    /// <summary>
    /// SetData fills these lists from comma-separated country codes and recreates them on each
    /// call.
    /// </summary>
    internal static List<string> Google_Filter_Country = new List<string>();
    internal static List<string> Facebook_Filter_Country = new List<string>();
    /// <summary>
    /// Filled with the ids in the testing JSON's GoogleDevices array. SetData appends to this list
    /// without recreating it first.
    /// </summary>
    internal static List<string> Google_TestAds_Device_List = new List<string>();

    #endregion

    #region Local Variable

    /// <summary>
    /// The fallback ads JSON is assembled from ColorData fragments and the Android defaults, then
    /// the iOS defaults. Static initializers run in textual order, so every field read here is
    /// declared earlier and already set; moved above them, it would read nulls, which concatenate
    /// as empty text. Bools are lowercased, so true.ToString() gives True and ToLower turns it into
    /// true.
    /// </summary>
    private static string DefaultString =
        ColorData.AdsJsonAndroidStart + Is_Android_Admin_AdsShow.ToString().ToLower() + ColorData.AdsJsonUnityGameId +
        Unity_Android_GameId + ColorData.AdsJsonUnityPlacementId + Unity_Android_PlacementId +
        ColorData.AdsJsonFbInterstrialId + Facebook_Android_InterstrialId + ColorData.AdsJsonFbBannerId +
        Facebook_Android_BannerId + ColorData.AdsJsonGoogleBannerId + Google_Android_BannerId +
        ColorData.AdsJsonGoogleInterstrialId + Google_Android_InterstrialId + ColorData.AdsJsonGoogleVideoId +
        Google_Android_VideoId + ColorData.AdsJsonGoogleNativeId + Google_Android_NativeId +
        ColorData.AdsJsonIsFbPriority + Is_Android_FbPriority.ToString().ToLower() + ColorData.AdsJsonIsFbTesting +
        Is_Android_FbTesting.ToString().ToLower() + ColorData.AdsJsonMiniBannerSec + Android_MiniBannerSec +
        ColorData.AdsJsonIsPlayScreenBanner + Is_Android_PlayScreenBanner.ToString().ToLower() + ColorData.AdsJsonMiniInterSec +
        Android_MiniInterSec + ColorData.AdsJsonMiniNativeSec + Android_MiniNativeSec + ColorData.AdsJsonNativeRefreshSec +
        Android_NativeRefreshSec + ColorData.AdsJsonAdblockSec + Android_AdblockSec + ColorData.AdsJsonInterIntervalSec +
        Android_InterIntervalSec + ColorData.AdsJsonInterPhoenixPopSec + Android_InterPhoenixPopSec +
        ColorData.AdsJsonInterClosePhoenixPop + Android_InterClosePhoenixPop + ColorData.AdsJsonClickActiveSec +
        Android_ClickActiveSec + ColorData.AdsJsonStartInterstrialSec + Android_StartInterstrialSec +
        ColorData.AdsJsonUnityVideoIntervalSec + Android_UnityVideoIntervalSec + ColorData.AdsJsonGoogleVideoIntervalSec +
        Android_GoogleVideoIntervalSec + ColorData.AdsJsonDailyVideoLimit + Android_DailyVideoLimit +
        ColorData.AdsJsonVideoTime + Android_VideoTime + ColorData.AdsJsonIosStart +
        Is_iOS_Admin_AdsShow.ToString().ToLower() + ColorData.AdsJsonUnityGameId + Unity_iOS_GameId +
        ColorData.AdsJsonUnityPlacementId + Unity_iOS_PlacementId + ColorData.AdsJsonFbInterstrialId +
        Facebook_iOS_InterstrialId + ColorData.AdsJsonFbBannerId + Facebook_iOS_BannerId +
        ColorData.AdsJsonGoogleBannerId + Google_iOS_BannerId + ColorData.AdsJsonGoogleInterstrialId + Google_iOS_InterstrialId +
        ColorData.AdsJsonGoogleVideoId + Google_iOS_VideoId + ColorData.AdsJsonGoogleNativeId + Google_iOS_NativeId +
        ColorData.AdsJsonIsFbPriority + Is_iOS_FbPriority.ToString().ToLower() + ColorData.AdsJsonIsFbTesting +
        Is_iOS_FbTesting.ToString().ToLower() + ColorData.AdsJsonMiniBannerSec + iOS_MiniBannerSec +
        ColorData.AdsJsonIsPlayScreenBanner + Is_iOS_PlayScreenBanner.ToString().ToLower() + ColorData.AdsJsonMiniInterSec +
        iOS_MiniInterSec + ColorData.AdsJsonMiniNativeSec + iOS_MiniNativeSec + ColorData.AdsJsonNativeRefreshSec +
        iOS_NativeRefreshSec + ColorData.AdsJsonAdblockSec + iOS_AdblockSec + ColorData.AdsJsonInterIntervalSec +
        iOS_InterIntervalSec + ColorData.AdsJsonInterPhoenixPopSec + iOS_InterPhoenixPopSec +
        ColorData.AdsJsonInterClosePhoenixPop + iOS_InterClosePhoenixPop + ColorData.AdsJsonClickActiveSec + iOS_ClickActiveSec +
        ColorData.AdsJsonStartInterstrialSec + iOS_StartInterstrialSec + ColorData.AdsJsonUnityVideoIntervalSec +
        iOS_UnityVideoIntervalSec + ColorData.AdsJsonGoogleVideoIntervalSec + iOS_GoogleVideoIntervalSec +
        ColorData.AdsJsonDailyVideoLimit + iOS_DailyVideoLimit + ColorData.AdsJsonVideoTime + iOS_VideoTime +
        ColorData.AdsJsonEnd;

    /// <summary>
    /// Fallback testing-device JSON, used when none is stored.
    /// </summary>
    private static string DefaultTestingString = ColorData.DefaultTestingDevicesJson;

    #endregion

    #region Initilization Method

    #region Data Set

    /// <summary>
    /// Loads and applies the ad configuration. Run it at startup before ad code reads the active
    /// fields. PhoenixAds.Instance must be available, because this method calls it near the end,
    /// and it finishes by calling PhoenixCrossPromoModel.SetData.
    /// </summary>
    public static void SetData()
    {
        CountryModel.SetData();

        // An empty result means no ads JSON is stored yet. The default is then used and written
        // back, so later calls read the stored copy instead.
        string data_Main = DatabaseScript.GetDataWithoutKey(ColorData.AdsDataKey, string.Empty);

        if (data_Main == string.Empty)
        {
            data_Main = DefaultString;
        }

        // Writes the value back even when it was already stored, so storage always holds exactly
        // the JSON that is parsed below.
        DatabaseScript.SetDataWithoutKey(ColorData.AdsDataKey, data_Main, true);

        string data_Test = DatabaseScript.GetDataWithoutKey(ColorData.TestingDataKey, string.Empty);

        if (data_Test == string.Empty)
        {
            data_Test = DefaultTestingString;
        }

        DatabaseScript.SetDataWithoutKey(ColorData.TestingDataKey, data_Test, true);

        // JsonUtility maps JSON keys onto the RootTestingDeviceObject fields by name.
        dataTesting = JsonUtility.FromJson<RootTestingDeviceObject>(data_Test);

        // Unlike the country lists, this list is not recreated here, so a second SetData call
        // appends the same ids again.
        for (int i = 0; i < dataTesting.GoogleDevices.Length; i++)
        {
            Google_TestAds_Device_List.Add(dataTesting.GoogleDevices[i].Id);
        }

        bool isExists = false;

        // GetDeviceID runs once per entry until a match is found, and on Android each call goes
        // through JNI. In the editor it returns ColorData.DeviceIdEditor, so an entry holding that
        // value turns on test mode there.
        for (int i = 0; i < dataTesting.Devices.Length; i++)
        {
            if (GetDeviceID() == dataTesting.Devices[i].Id)
            {
                isExists = true;
                break;
            }
        }

        // Only listed devices may use test mode. Any other device is forced to false and its id is
        // logged with a prefix, so the id can be read from the log and added to the testing JSON.
        if (isExists)
        {
            IsTest = DefaultValues.Bool(dataTesting.IsTest, ColorData.DefaultIsTest);
        }
        else
        {
            IsTest = false;
            PhoenixLogger.PhoenixLog(ColorData.TestDeviceLogPrefix + GetDeviceID());
        }

        // If the stored value comes back empty, or is absent so the empty default is returned,
        // IsAdsShow is true. Any non-empty stored text, whatever it says, makes it false.
        string isAdsShow = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KIsAdsShow, string.Empty);

        if (isAdsShow == string.Empty)
        {
            IsAdsShow = true;
        }
        else
        {
            IsAdsShow = false;
        }

        // JsonUtility fills both platform sections, but only one of them is read below.
        RootPhoenixAdsObject jsonData = JsonUtility.FromJson<RootPhoenixAdsObject>(data_Main);

        // The lists are recreated before filling, so codes from an earlier SetData call do not
        // remain.
        Google_Filter_Country = new List<string>();
        Facebook_Filter_Country = new List<string>();

        // Every platform other than Android, including the editor, takes the iOS branch.
        if (Application.platform == RuntimePlatform.Android)
        {
            // Flags and numbers are strings in the JSON. DefaultValues converts each one, given
            // the platform default string as its second argument.
            Is_FbTesting = DefaultValues.Bool(jsonData.Android.IsFbTesting, Is_Android_FbTesting.ToString().ToLower());
            Is_FbPriority =
                DefaultValues.Bool(jsonData.Android.IsFbPriority, Is_Android_FbPriority.ToString().ToLower());
            // Ad ids are copied as they are, with no fallback, so a missing or empty JSON value
            // leaves the active id empty.
            Facebook_BannerId = jsonData.Android.FbBannerId;
            Facebook_InterstrialId = jsonData.Android.FbInterstrialId;

            Unity_GameId = jsonData.Android.UnityGameId;
            Unity_PlacementId = jsonData.Android.UnityPlacementId;

            Google_BannerId = jsonData.Android.GoogleBannerId;
            Google_InterstrialId = jsonData.Android.GoogleInterstrialId;
            Google_VideoId = jsonData.Android.GoogleVideoId;
            Google_NativeId = jsonData.Android.GoogleNativeId;

            // Test ids always come from the built-in constants for this platform, never from the
            // JSON.
            Google_Test_BannerId = Google_Test_Android_BannerId;
            Google_Test_InterstrialId = Google_Test_Android_InterstrialId;
            Google_Test_VideoId = Google_Test_Android_VideoId;
            Google_Test_NativeId = Google_Test_Android_NativeId;

            MiniBannerSec = DefaultValues.Int(jsonData.Android.MiniBannerSec, Android_MiniBannerSec);
            Is_PlayScreenBanner = DefaultValues.Bool(jsonData.Android.IsPlayScreenBanner,
                Is_Android_PlayScreenBanner.ToString().ToLower());
            MiniInterSec = DefaultValues.Int(jsonData.Android.MiniInterSec, Android_MiniInterSec);
            MiniNativeSec = DefaultValues.Int(jsonData.Android.MiniNativeSec, Android_MiniNativeSec);
            NativeRefreshSec = DefaultValues.Int(jsonData.Android.NativeRefreshSec, Android_NativeRefreshSec);
            AdblockSec = DefaultValues.Int(jsonData.Android.AdblockSec, Android_AdblockSec);
            InterIntervalSec = DefaultValues.Int(jsonData.Android.InterIntervalSec, Android_InterIntervalSec);
            InterPhoenixPopSec = DefaultValues.Int(jsonData.Android.InterPhoenixPopSec, Android_InterPhoenixPopSec);

            InterClosePhoenixPop =
                DefaultValues.Int(jsonData.Android.InterClosePhoenixPop, Android_InterClosePhoenixPop);
            ClickActiveSec = DefaultValues.Int(jsonData.Android.ClickActiveSec, Android_ClickActiveSec);
            StartInterstrialSec = DefaultValues.Int(jsonData.Android.StartInterstrialSec, Android_StartInterstrialSec);
            UnityVideoIntervalSec =
                DefaultValues.Int(jsonData.Android.UnityVideoIntervalSec, Android_UnityVideoIntervalSec);
            GoogleVideoIntervalSec =
                DefaultValues.Int(jsonData.Android.GoogleVideoIntervalSec, Android_GoogleVideoIntervalSec);
            VideoTime = DefaultValues.Int(jsonData.Android.VideoTime, Android_VideoTime);
            DailyVideoLimit = DefaultValues.Int(jsonData.Android.DailyVideoLimit, Android_DailyVideoLimit);

            // This admin switch comes from the JSON and is kept apart from IsAdsShow, which comes
            // from the local stored key.
            Is_Admin_AdsShow = DefaultValues.Bool(jsonData.Android.IsAdsShow, Is_Android_Admin_AdsShow.ToString().ToLower());

            // For example, "IN, US,," splits into "IN", " US", "", "". The two empty entries fail
            // the trimmed check and are skipped, and the rest are added exactly as split, so " US"
            // keeps its leading space.
            string[] google_country = jsonData.Android.CountryCode.Google.Split(',');
            for (int i = 0; i < google_country.Length; i++)
            {
                if (google_country[i].Trim() != string.Empty)
                {
                    Google_Filter_Country.Add(google_country[i]);
                }
            }

            string[] facebook_country = jsonData.Android.CountryCode.Facebook.Split(',');
            for (int i = 0; i < facebook_country.Length; i++)
            {
                if (facebook_country[i].Trim() != string.Empty)
                {
                    Facebook_Filter_Country.Add(facebook_country[i]);
                }
            }
        }
        else
        {
            // Same mapping as the Android branch, reading the iOS section and using the iOS
            // defaults as fallbacks.
            Is_FbTesting = DefaultValues.Bool(jsonData.iOS.IsFbTesting, Is_iOS_FbTesting.ToString().ToLower());
            Is_FbPriority = DefaultValues.Bool(jsonData.iOS.IsFbPriority, Is_iOS_FbPriority.ToString().ToLower());
            Facebook_BannerId = jsonData.iOS.FbBannerId;
            Facebook_InterstrialId = jsonData.iOS.FbInterstrialId;

            Unity_GameId = jsonData.iOS.UnityGameId;
            Unity_PlacementId = jsonData.iOS.UnityPlacementId;

            Google_BannerId = jsonData.iOS.GoogleBannerId;
            Google_InterstrialId = jsonData.iOS.GoogleInterstrialId;
            Google_VideoId = jsonData.iOS.GoogleVideoId;
            Google_NativeId = jsonData.iOS.GoogleNativeId;

            Google_Test_BannerId = Google_Test_iOS_BannerId;
            Google_Test_InterstrialId = Google_Test_iOS_InterstrialId;
            Google_Test_VideoId = Google_Test_iOS_VideoId;
            Google_Test_NativeId = Google_Test_iOS_NativeId;

            MiniBannerSec = DefaultValues.Int(jsonData.iOS.MiniBannerSec, iOS_MiniBannerSec);
            Is_PlayScreenBanner = DefaultValues.Bool(jsonData.iOS.IsPlayScreenBanner,
                Is_iOS_PlayScreenBanner.ToString().ToLower());
            MiniInterSec = DefaultValues.Int(jsonData.iOS.MiniInterSec, iOS_MiniInterSec);
            MiniNativeSec = DefaultValues.Int(jsonData.iOS.MiniNativeSec, iOS_MiniNativeSec);
            NativeRefreshSec = DefaultValues.Int(jsonData.iOS.NativeRefreshSec, iOS_NativeRefreshSec);
            AdblockSec = DefaultValues.Int(jsonData.iOS.AdblockSec, iOS_AdblockSec);
            InterIntervalSec = DefaultValues.Int(jsonData.iOS.InterIntervalSec, iOS_InterIntervalSec);
            InterPhoenixPopSec = DefaultValues.Int(jsonData.iOS.InterPhoenixPopSec, iOS_InterPhoenixPopSec);

            InterClosePhoenixPop = DefaultValues.Int(jsonData.iOS.InterClosePhoenixPop, iOS_InterClosePhoenixPop);
            ClickActiveSec = DefaultValues.Int(jsonData.iOS.ClickActiveSec, iOS_ClickActiveSec);
            StartInterstrialSec = DefaultValues.Int(jsonData.iOS.StartInterstrialSec, iOS_StartInterstrialSec);
            UnityVideoIntervalSec =
                DefaultValues.Int(jsonData.iOS.UnityVideoIntervalSec, iOS_UnityVideoIntervalSec);
            GoogleVideoIntervalSec =
                DefaultValues.Int(jsonData.iOS.GoogleVideoIntervalSec, iOS_GoogleVideoIntervalSec);
            VideoTime = DefaultValues.Int(jsonData.iOS.VideoTime, iOS_VideoTime);
            DailyVideoLimit = DefaultValues.Int(jsonData.iOS.DailyVideoLimit, iOS_DailyVideoLimit);

            Is_Admin_AdsShow = DefaultValues.Bool(jsonData.iOS.IsAdsShow, Is_iOS_Admin_AdsShow.ToString().ToLower());
            
            // Country lists are split the same way as on Android: whitespace-only entries are
            // skipped and the others are added untrimmed.
            string[] google_country = jsonData.iOS.CountryCode.Google.Split(',');
            for (int i = 0; i < google_country.Length; i++)
            {
                if (google_country[i].Trim() != string.Empty)
                {
                    Google_Filter_Country.Add(google_country[i]);
                }
            }

            string[] facebook_country = jsonData.iOS.CountryCode.Facebook.Split(',');
            for (int i = 0; i < facebook_country.Length; i++)
            {
                if (facebook_country[i].Trim() != string.Empty)
                {
                    Facebook_Filter_Country.Add(facebook_country[i]);
                }
            }
        }

        // Skipped when there is no network, and SetData itself does not try again later. IsTest,
        // already decided above, is passed as the test-mode flag.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            Advertisement.Initialize(Unity_GameId, IsTest);
        }

        // Clears both native ids after loading, so whatever the JSON or the test constants
        // supplied, they are empty once SetData returns.
        Google_NativeId = Google_Test_NativeId = string.Empty;

        // These requests are made only after the active ids, intervals and IsTest have been set
        // above.
        PhoenixAds.Instance.RequestUnityVideoAds();
        PhoenixAds.Instance.Google_RequestVideoAd();
        PhoenixAds.Instance.VideoAdsContent();

        PhoenixCrossPromoModel.SetData();
    }

    #endregion

    #region Other Method

    /// <summary>
    /// Each handler raises its event with the given network. Subscribers run synchronously on the
    /// calling thread in the order they subscribed, and if one throws, the rest are skipped and the
    /// exception reaches the caller.
    /// </summary>
    public static void BannerHandlerLoad(AdNetwork net)
    {
        BannerAdsLoad(net);
    }

    public static void BannerHandlerOpen(AdNetwork net)
    {
        BannerAdsOpen(net);
    }

    public static void BannerHandlerClicked(AdNetwork net)
    {
        BannerAdsClicked(net);
    }

    public static void BannerHandlerClosed(AdNetwork net)
    {
        BannerAdsClosed(net);
    }

    /// <summary>
    /// The message is passed on unchanged.
    /// </summary>
    public static void BannerHandlerFailed(AdNetwork net, string message)
    {
        BannerAdsFailed(net, message);
    }

    public static void InterstitialHandlerLoad(AdNetwork net)
    {
        InterstitialAdsLoad(net);
    }

    public static void InterstitialHandlerOpen(AdNetwork net)
    {
        InterstitialAdsOpen(net);
    }

    public static void InterstitialHandlerClicked(AdNetwork net)
    {
        InterstitialAdsClicked(net);
    }

    public static void InterstitialHandlerClosed(AdNetwork net)
    {
        InterstitialAdsClosed(net);
    }

    public static void InterstitialHandlerFailed(AdNetwork net, string message)
    {
        InterstitialAdsFailed(net, message);
    }

    public static void VideoHandlerLoad(AdNetwork net)
    {
        VideoAdsLoad(net);
    }

    public static void VideoHandlerOpen(AdNetwork net)
    {
        VideoAdsOpen(net);
    }

    public static void VideoHandlerShow(AdNetwork net)
    {
        VideoAdsShow(net);
    }

    public static void VideoHandlerStart(AdNetwork net)
    {
        VideoAdsStart(net);
    }

    public static void VideoHandlerClicked(AdNetwork net)
    {
        VideoAdsClicked(net);
    }

    public static void VideoHandlerRewarded(AdNetwork net)
    {
        VideoAdsRewarded(net);
    }

    public static void VideoHandlerClosed(AdNetwork net)
    {
        VideoAdsClosed(net);
    }

    public static void VideoHandlerFailed(AdNetwork net, string message)
    {
        VideoAdsFailed(net, message);
    }

    /// <summary>
    /// Raises VideoAdsStatusContent with the message, with no network attached.
    /// </summary>
    public static void VideoAdsHandlerStatusContent(string message)
    {
        VideoAdsStatusContent(message);
    }

    #endregion

    #region Local Method

    /// <summary>
    /// Formats a number of seconds as whole hours, or as whole minutes when it is under an hour.
    /// For example, 5400 gives 1.5 hours, truncated to 1 plus HoursSuffix, and 1800 gives 0 hours,
    /// so it falls back to 30 plus MinutesSuffix.
    /// </summary>
    internal static string GetRealTimeFromTotalSeconds(double sc)
    {
        // Returned unchanged when TimeSpan.FromSeconds throws, for instance on NaN or on a value
        // too large for a TimeSpan.
        string formatted = ColorData.DefaultRealTime;

        try
        {
            TimeSpan t = TimeSpan.FromSeconds(sc);

            // Casting truncates toward zero. So 3599 seconds is 0.99 hours and shows 59 minutes,
            // anything under 60 seconds shows 0 minutes, and -5400 shows -1 hours.
            if (((int) t.TotalHours) == 0)
            {
                formatted = ((int) t.TotalMinutes) + ColorData.MinutesSuffix;
            }
            else
            {
                formatted = ((int) t.TotalHours) + ColorData.HoursSuffix;
            }
        }
        catch (Exception e)
        {
        }

        return formatted;
    }

    /// <summary>
    /// Returns ColorData.DeviceIdEditor in the editor and ColorData.DeviceIdOtherPlatform on any
    /// non-Android player. On Android it reads an id through JNI.
    /// </summary>
    public static string GetDeviceID()
    {
        if (!Application.isEditor)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                using AndroidJavaClass hostClass = new AndroidJavaClass(ColorData.DeviceIdHostClass);
                using AndroidJavaObject hostObject = hostClass.GetStatic<AndroidJavaObject>(ColorData.DeviceIdHostField);
                using AndroidJavaObject resolver = hostObject.Call<AndroidJavaObject>(ColorData.DeviceIdResolverMethod);
                using AndroidJavaClass settingsClass = new AndroidJavaClass(ColorData.DeviceIdSettingsClass);
                // Gets a static object from the host class, calls a method on it to obtain a
                // resolver, then calls a static method on the settings class with that resolver
                // and a setting name; all class, member and setting names come from ColorData. The
                // using declarations release each Java reference when the method returns.
                return settingsClass.CallStatic<string>(ColorData.DeviceIdGetMethod, resolver, ColorData.DeviceIdSettingName);
            }

            return ColorData.DeviceIdOtherPlatform;
        }

        return ColorData.DeviceIdEditor;
    }

    /// <summary>
    /// Shape of the testing-device JSON. It must be [Serializable] for JsonUtility to fill it, and
    /// field names must match the JSON keys.
    /// </summary>
    [Serializable]
    public struct RootTestingDeviceObject
    {
        /// <summary>
        /// Text flag converted by DefaultValues.Bool; it only matters when this device appears in
        /// Devices.
        /// </summary>
        public string IsTest;
        /// <summary>
        /// Ids compared with GetDeviceID to decide whether test mode is allowed on this device.
        /// </summary>
        public Data[] Devices;
        /// <summary>
        /// Ids copied into Google_TestAds_Device_List.
        /// </summary>
        public Data[] GoogleDevices;

        [Serializable]
        public struct Data
        {
            public string Id;
        }
    }

    /// <summary>
    /// Shape of the stored ads JSON, with one Data section per platform; SetData reads only the
    /// section for the running platform.
    /// </summary>
    [Serializable]
    public struct RootPhoenixAdsObject
    {
        public Data Android;
        public Data iOS;

        [Serializable]
        public struct Data
        {
            /// <summary>
            /// Every value is a string, even numbers and flags. JsonUtility matches each by field
            /// name, so renaming a field stops it from loading and leaves it at its default.
            /// </summary>
            public string IsAdsShow;
            public string UnityGameId;
            public string UnityPlacementId;
            public string FbInterstrialId;
            public string FbBannerId;
            public string GoogleBannerId;
            public string GoogleInterstrialId;
            public string GoogleVideoId;
            public string GoogleNativeId;
            public string IsFbPriority;
            public string IsFbTesting;
            public string MiniBannerSec;
            public string IsPlayScreenBanner;
            public string MiniInterSec;
            public string MiniNativeSec;
            public string NativeRefreshSec;
            public string AdblockSec;
            public string InterIntervalSec;
            public string InterPhoenixPopSec;
            public string InterClosePhoenixPop;
            public string ClickActiveSec;
            public string StartInterstrialSec;
            public string UnityVideoIntervalSec;
            public string GoogleVideoIntervalSec;
            public string DailyVideoLimit;
            public string VideoTime;
            /// <summary>
            /// Comma-separated country code lists, one per network, which SetData splits into the
            /// filter lists.
            /// </summary>
            public CountryCodes CountryCode;
        }

        [Serializable]
        public struct CountryCodes
        {
            public string Google;
            public string Facebook;
        }
    }

    #endregion

    #endregion
}
