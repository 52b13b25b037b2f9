/// <summary>
/// The ad settings' constants: unit ids, the pieces of the default settings JSON, the default
/// numbers, the storage keys and the names used to read the device id.
/// </summary>
public static class ColorData
{
    // Production ad unit ids are not part of this source; the test ids are Google's published samples.
    public const string GoogleAndroidBannerId = "";
    public const string GoogleAndroidInterstitialId = "";
    public const string GoogleAndroidVideoId = "";
    public const string GoogleIosBannerId = "";
    public const string GoogleIosInterstitialId = "";
    public const string GoogleIosVideoId = "";
    /// <summary>
    /// Each platform has four test ids (banner, interstitial, video and native), while the
    /// production set above has no native id.
    /// </summary>
    public const string GoogleTestAndroidBannerId = "ca-app-pub-3940256099942544/6300978111";
    public const string GoogleTestAndroidInterstitialId = "ca-app-pub-3940256099942544/1033173712";
    public const string GoogleTestAndroidVideoId = "ca-app-pub-3940256099942544/5224354917";
    public const string GoogleTestAndroidNativeId = "ca-app-pub-3940256099942544/2247696110";
    public const string GoogleTestIosBannerId = "ca-app-pub-3940256099942544/2934735716";
    public const string GoogleTestIosInterstitialId = "ca-app-pub-3940256099942544/4411468910";
    public const string GoogleTestIosVideoId = "ca-app-pub-3940256099942544/1712485313";
    public const string GoogleTestIosNativeId = "ca-app-pub-3940256099942544/3986624511";
    public const string UnityAndroidGameId = "";
    public const string UnityIosGameId = "";
    /// <summary>
    /// This is a placement name, not an id number; the JSON pieces below have a UnityPlacementId
    /// key for the same kind of value.
    /// </summary>
    public const string UnityPlacementId = "rewardedVideo";
    public const string FacebookTestId = "";

    /// <summary>
    /// The defaults are strings, like every quoted value in the JSON below, so they can sit between
    /// its pieces with no conversion.
    /// </summary>
    public const string DefaultMiniBannerSec = "0";
    public const string DefaultMiniInterSec = "0";
    /// <summary>
    /// 3600 seconds is one hour.
    /// </summary>
    public const string DefaultMiniNativeSec = "3600";
    public const string DefaultNativeRefreshSec = "60";
    /// <summary>
    /// 86400 seconds is one day, 24 times the 3600 of DefaultMiniNativeSec.
    /// </summary>
    public const string DefaultAdblockSec = "86400";
    public const string DefaultInterIntervalSec = "30";
    /// <summary>
    /// This is the text false, not a bool, matching the quoted IsTest value that
    /// DefaultTestingDevicesJson sets to true.
    /// </summary>
    public const string DefaultIsTest = "false";
    /// <summary>
    /// Equals the number 0 followed by MinutesSuffix; both suffixes begin with a space, so joining
    /// 5 and HoursSuffix gives 5 hours.
    /// </summary>
    public const string DefaultRealTime = "0 minutes";
    public const string MinutesSuffix = " minutes";
    public const string HoursSuffix = " hours";

    /// <summary>
    /// The ads settings and the testing-devices list are kept under two separate keys that share
    /// one prefix.
    /// </summary>
    public const string AdsDataKey = "PhoenixAds";
    public const string TestingDataKey = "PhoenixAdsTesting";
    /// <summary>
    /// Ends with a space, so an id joined after it stays apart from the colon.
    /// </summary>
    public const string TestDeviceLogPrefix = "Ads test device id: ";

    /// <summary>
    /// These six names walk the Android route to the device id: the currentActivity field of the
    /// UnityPlayer class, that activity's content resolver, then the static getString of
    /// Settings.Secure called with the resolver and the android_id setting name. The dollar sign is
    /// the JVM name of the nested Secure class, so a dot here would not find it.
    /// </summary>
    public const string DeviceIdHostClass = "com.unity3d.player.UnityPlayer";
    public const string DeviceIdHostField = "currentActivity";
    public const string DeviceIdResolverMethod = "getContentResolver";
    public const string DeviceIdSettingsClass = "android.provider.Settings$Secure";
    public const string DeviceIdGetMethod = "getString";
    public const string DeviceIdSettingName = "android_id";
    public const string DeviceIdOtherPlatform = "112233445566";
    /// <summary>
    /// This is also the single device listed in DefaultTestingDevicesJson, which is built from this
    /// constant, so changing it changes that list too.
    /// </summary>
    public const string DeviceIdEditor = "test_device_id";

    /// <summary>The editor gets test ads; devices are added to the stored list.</summary>
    public const string DefaultTestingDevicesJson = "{\"IsTest\":\"true\",\"Devices\":[{\"Id\":\"" + DeviceIdEditor + "\"}],\"GoogleDevices\":[]}";

    // Each platform block of the default settings JSON is these pieces with its values between.
    public const string AdsJsonAndroidStart = "{\"Android\":{\"IsAdsShow\":\"";
    /// <summary>
    /// Every piece starts with the closing quote of the value before it, then a comma, the next key
    /// and its opening quote; so AndroidStart, then true, then this piece, then an id reads
    /// {"Android":{"IsAdsShow":"true","UnityGameId":"id and waits for the next piece.
    /// </summary>
    public const string AdsJsonUnityGameId = "\",\"UnityGameId\":\"";
    public const string AdsJsonUnityPlacementId = "\",\"UnityPlacementId\":\"";
    /// <summary>
    /// The key spellings FbInterstrialId and GoogleInterstrialId are part of the JSON text, so
    /// editing them here changes which key is written.
    /// </summary>
    public const string AdsJsonFbInterstrialId = "\",\"FbInterstrialId\":\"";
    public const string AdsJsonFbBannerId = "\",\"FbBannerId\":\"";
    public const string AdsJsonGoogleBannerId = "\",\"GoogleBannerId\":\"";
    public const string AdsJsonGoogleInterstrialId = "\",\"GoogleInterstrialId\":\"";
    public const string AdsJsonGoogleVideoId = "\",\"GoogleVideoId\":\"";
    public const string AdsJsonGoogleNativeId = "\",\"GoogleNativeId\":\"";
    public const string AdsJsonIsFbPriority = "\",\"IsFbPriority\":\"";
    public const string AdsJsonIsFbTesting = "\",\"IsFbTesting\":\"";
    /// <summary>
    /// The timing keys match the Default...Sec constants above by name, but these pieces hold only
    /// the keys, never the numbers.
    /// </summary>
    public const string AdsJsonMiniBannerSec = "\",\"MiniBannerSec\":\"";
    public const string AdsJsonIsPlayScreenBanner = "\",\"IsPlayScreenBanner\":\"";
    public const string AdsJsonMiniInterSec = "\",\"MiniInterSec\":\"";
    public const string AdsJsonMiniNativeSec = "\",\"MiniNativeSec\":\"";
    public const string AdsJsonNativeRefreshSec = "\",\"NativeRefreshSec\":\"";
    public const string AdsJsonAdblockSec = "\",\"AdblockSec\":\"";
    public const string AdsJsonInterIntervalSec = "\",\"InterIntervalSec\":\"";
    public const string AdsJsonInterPhoenixPopSec = "\",\"InterPhoenixPopSec\":\"";
    public const string AdsJsonInterClosePhoenixPop = "\",\"InterClosePhoenixPop\":\"";
    public const string AdsJsonClickActiveSec = "\",\"ClickActiveSec\":\"";
    public const string AdsJsonStartInterstrialSec = "\",\"StartInterstrialSec\":\"";
    public const string AdsJsonUnityVideoIntervalSec = "\",\"UnityVideoIntervalSec\":\"";
    public const string AdsJsonGoogleVideoIntervalSec = "\",\"GoogleVideoIntervalSec\":\"";
    public const string AdsJsonDailyVideoLimit = "\",\"DailyVideoLimit\":\"";
    public const string AdsJsonVideoTime = "\",\"VideoTime\":\"";
    /// <summary>
    /// Closes the Android block with a CountryCode object whose Google and Facebook values are
    /// blank, then opens the iOS block at its IsAdsShow value.
    /// </summary>
    public const string AdsJsonIosStart = "\",\"CountryCode\":{\"Google\":\"\",\"Facebook\":\"\"}},\"iOS\":{\"IsAdsShow\":\"";
    /// <summary>
    /// Closes the iOS block the same way and then the outer object, so a built string has balanced
    /// braces only when it ends with this piece.
    /// </summary>
    public const string AdsJsonEnd = "\",\"CountryCode\":{\"Google\":\"\",\"Facebook\":\"\"}}}";
}
