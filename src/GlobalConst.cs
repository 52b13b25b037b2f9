/// <summary>
/// Pop-up texts, button indexes, store link parts, and the keys and defaults of the offer and
/// notification settings.
/// </summary>
public static class GlobalConst
{
    /// <summary>
    /// Button indexes are kept as text and numbered from 1, not 0.
    /// </summary>
    public const string kOne = "1";
    public const string kTwo = "2";
    public const string kThree = "3";

    /// <summary>
    /// kOk and KOkay hold different texts, so swapping one for the other changes what the button
    /// shows.
    /// </summary>
    public const string kOk = "OK";
    public const string KOkay = "Okay";
    public const string DOkT = "Watch";
    public const string kNo = "No";
    public const string dYes = "Yes";
    public const string KCancel = "Cancel";
    public const string KUpdate = "Update";
    public const string kRemindme = "Remind me later";
    public const string kRateNow = "Rate now";
    public const string dNotInterest = "Not now";
    public const string DLetgo = "Let's go";
    public const string kOpenSettings = "Open settings";

    /// <summary>
    /// Titles and messages; many messages sit right after the title they go with, such as
    /// kNotEnoughTitle and kNoCoinmsg.
    /// </summary>
    public const string kOopsTitle = "Oops!";
    public const string kWatchVideoMsg = "A video is ready. Watch it to get your reward.";
    public const string kCrossPromoMsg = "Install and open the game to get your reward.";
    public const string kNotEnoughTitle = "Not enough paint";
    public const string kNoCoinmsg = "You have no paint left. Watch a video to get more?";
    public const string kupgradation = "Under maintenance";
    public const string kUnderMaintain = "We are upgrading our servers. Please try again later.";
    public const string DInternet = "No internet";
    public const string kNetMsg = "Please check your internet connection and try again.";
    public const string DgetVIP = "VIP";
    public const string DVipMsg = "VIP is already active on this device.";
    /// <summary>
    /// DVIPT and dadBlock hold the same text but are separate constants, so editing one leaves the
    /// other as it is.
    /// </summary>
    public const string DVIPT = "Remove Ads";
    public const string KvipMsg = "Ads are already removed on this device.";
    public const string dadBlockDone = "Ads are removed. Thank you for your purchase!";
    public const string dUnlockMsg = "Unlocked. Enjoy!";
    public const string dpurchase = "Purchase complete";
    public const string dRestoreDone = "Your purchases have been restored.";
    public const string dadBlock = "Remove Ads";
    public const string dAdblockMsg = "Remove all ads from the game?";
    /// <summary>
    /// Ends with a space, so text joined after it stays apart from the word Rate.
    /// </summary>
    public const string dRatingT = "Rate ";
    public const string dratingMsg = "Enjoying the pictures? Please take a moment to rate us.";
    public const string DplayMore = "More games";
    public const string DplayMoreMsg = "Discover more of our games?";
    public const string VersionUpdate = "Update available";
    public const string kVersionMsg = "A new version is available with new pictures and fixes.";
    public const string kcUnlockMsg = "This picture is already unlocked.";
    public const string kNoCoinsTitle = "Not enough coins";
    public const string dCharacterMsg = "You need more coins to unlock this.";
    public const string DPermission = "Permission needed";
    public const string kPermMsg = "Storage permission is needed. Please allow it on the settings page.";
    public const string dReviveMsg = "Use coins to continue?";
    public const string kExitTitle = "Exit";
    public const string dExitMsg = "Do you want to leave the game?";
    public const string kWaitVideoMsg = "No video is available right now. Please try again later.";
    public const string dPoorConection = "Your connection is too slow to load a video.";
    public const string kReset = "Reset";
    public const string kResetMsg = "Start this picture again? Its colours will be erased.";

    /// <summary>
    /// The Android prefix takes a package id after its equals sign, and the iOS prefix takes the
    /// numeric app id right after id, such as IosAppId of PhoenixGameInfoModel; StoreRating is a
    /// query that goes after a full iOS link.
    /// </summary>
    public const string kandroidreFIX = "market://details?id=";
    public const string kiOSreFIX = "itms-apps://itunes.apple.com/app/id";
    public const string StoreRating = "?action=write-review";

    public const string k1X = "1";
    /// <summary>
    /// The storage key and default JSON of the offer settings: one block per platform, each with
    /// the same four fields as quoted strings; by default ValidOffer is 0 and IsThisPlatformShow is
    /// false on both.
    /// </summary>
    public const string KServerOffer = "PhoenixOffer";
    public const string kOfferDef = "{\"Android\":{\"Multiplycoin\":\"2\",\"Message\":\"Double paint for a limited time!\",\"ValidOffer\":\"0\",\"IsThisPlatformShow\":\"false\"}," +
        "\"iOS\":{\"Multiplycoin\":\"2\",\"Message\":\"Double paint for a limited time!\",\"ValidOffer\":\"0\",\"IsThisPlatformShow\":\"false\"}}";

    /// <summary>
    /// The same 86400 that kNotificationDef gives as NotificationTime on both platforms, so the two
    /// defaults agree only while neither is edited alone.
    /// </summary>
    public const string kDefaultNotificationTime = "86400";
    public const string KServerNotification = "PhoenixNotification";
    /// <summary>
    /// ReminderMessage is an array of two texts, unlike the single-text fields of the other default
    /// JSONs here.
    /// </summary>
    public const string kNotificationDef = "{\"Android\":{\"ReminderMessage\":[\"Your pictures are waiting to be coloured!\",\"New pictures to colour today!\"],\"NotificationTime\":\"86400\"}," +
        "\"iOS\":{\"ReminderMessage\":[\"Your pictures are waiting to be coloured!\",\"New pictures to colour today!\"],\"NotificationTime\":\"86400\"}}";
    /// <summary>
    /// 604800 is seven times the 86400 of kDefaultNotificationTime.
    /// </summary>
    public const string KServerWeeklyNotificationTime = "WeeklyNotificationTime";
    public const string KWeeklyNotificationValue = "604800";
}
