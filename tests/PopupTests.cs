/*
 * Exercises the game's pop-ups, store purchases, sharing, version check, notifications,
 * permissions, the remove-ads pop-up and sound. Native alerts are read from the captured log as
 * ShowAlert(title, message, buttons), and Answer(n) picks button n of the last alert, which runs
 * its action. Output returns the log printed since the previous call, so a bare Output() discards
 * earlier lines before a check. Static switches such as MarketModel.alreadyCheckpackage,
 * UniAndroidPermission.userRefuses and UnityPurchasing.purchasesSucceedForTests are set before the
 * step they affect and steer which path runs.
 */
using System;
using System.IO;
using System.Linq;
using AlneZo;
using Assets.SimpleAndroidNotifications;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class PopupTests : GameTest
{
    [Fact]
    public void ThePopUpAnswersRunTheirActions()
    {
        Launch();
        Output();

        MobileNativeRequest.NativeRequest(PhoenixPopupModel.BtnCondition.RatingButton);
        // The buttons are listed in order, so answer 0 is "Rate now". It opens the store page for
        // this app and stores the version under KRateUsVersion.
        Assert.Contains("ShowAlert(" + GlobalConst.dRatingT + "Color By Number, " + GlobalConst.dratingMsg + ", Rate now|Not now", Output());
        Answer(0);
        Assert.Contains("OpenURL market://details?id=" + Application.identifier, Output());
        Assert.Equal("1.0", DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KRateUsVersion));

        MobileNativeRequest.NativeRequest(PhoenixPopupModel.BtnCondition.MoreGamesShow);
        Answer(0);
        Assert.Contains("OpenURL https://play.google.com/store/apps", Output());

        MobileNativeRequest.NativeRequest(PhoenixPopupModel.BtnCondition.VersionSoft);
        // Answer 1 on the soft version pop-up records the version under KHardPopUpVersion.
        Answer(1);
        Assert.Equal("1.0", DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KHardPopUpVersion));

        // At default reachability, asking to remove ads shows the internet alert instead and
        // switches the pop-up type to Internet. The later purchase test sets a LAN connection
        // first.
        MobileNativeRequest.NativeRequest(PhoenixPopupModel.BtnCondition.AdblockActivate);
        Assert.Contains("ShowAlert(" + GlobalConst.DInternet, Output());
        Assert.Equal(PhoenixPopupModel.BtnCondition.Internet, PhoenixPopupModel.PopupType);
        Answer(0);

        MobileNativeRequest.NativeRequest(PhoenixPopupModel.BtnCondition.Exit);
        // On the exit pop-up, answer 1 keeps the app running and answer 0 asks it to quit.
        Answer(1);
        Assert.False(Application.quitRequested);
        MobileNativeRequest.NativeRequest(PhoenixPopupModel.BtnCondition.Exit);
        Answer(0);
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void TheResetAnswerReplaysThePicture()
    {
        Launch();
        Click("Animal");
        Engine.SceneObjects().Select(g => g.GetComponent<PhoenixItem>()).First(i => i != null && i.itemName == "Animal_0").OnItemClick();
        PhoenixBoard.instance.OnCellClick(0, 0);
        // Progress is saved first so the check shows that the reset answer erased the stored copy,
        // not just the board. The 0.35 seconds match the replay delay in the painting tests.
        PhoenixBoard.instance.SaveProgress();

        MobileNativeRequest.NativeRequest(PhoenixPopupModel.BtnCondition.Reset);
        Answer(0);
        Engine.Run(0.35f);

        Assert.Equal(string.Empty, DatabaseScript.GetDataWithoutKey(Constants.PROGRESS_PREFIX + "Animal_0", string.Empty));
    }

    [Fact]
    public void TheCustomPopUpShowsTheMessageAndItsButtonsAnswer()
    {
        Launch();
        // This switch routes the request to the in-game panel instead of a native alert. Its first
        // button carries the "let's go" label and performs the same store action as the native
        // answer.
        PhoenixPopupModel.IsCustomAlwaysPopUp = true;

        MobileNativeRequest.NativeRequest(PhoenixPopupModel.BtnCondition.MoreGamesShow);

        Assert.True(PhoenixPopup.Instance.GameCustomPopupPanel.activeSelf);
        Assert.Equal(GlobalConst.DplayMore, PhoenixPopup.Instance.TitleText.text);
        Assert.Equal(GlobalConst.DLetgo, Named("PopupButton1").GetComponentInChildren<UnityEngine.UI.Text>().text);
        Assert.False(Named("PopupButton3").activeSelf);
        Output();
        Click("PopupButton1");
        Assert.Contains("OpenURL https://play.google.com/store/apps", Output());
        Assert.False(PhoenixPopup.Instance.GameCustomPopupPanel.activeSelf);
    }

    [Fact]
    public void RemovingAdsIsPaidOnlyWhenTheStoreTakesThePayment()
    {
        Launch();
        // A connection is needed to reach the remove-ads offer. The first purchase is declined by
        // the store, so ads stay on.
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        CommonScript.Instance.ActivateAdblock();
        Assert.Contains("ShowAlert(" + GlobalConst.dadBlock + ", " + GlobalConst.dAdblockMsg, Output());
        Answer(0);
        Assert.Contains("InitiatePurchase(adblock_emojidash) declined", Output());
        Assert.True(PhoenixAdsModel.IsAdsShow);

        // Once purchases succeed, answer 0 buys the product, turns ads off and persists "false".
        // The next Answer dismisses the confirmation.
        UnityPurchasing.purchasesSucceedForTests = true;
        CommonScript.Instance.ActivateAdblock();
        Answer(0);
        Assert.Contains(GlobalConst.dadBlockDone, Output());
        Assert.False(PhoenixAdsModel.IsAdsShow);
        Assert.Equal("false", DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KIsAdsShow));
        Answer(0);

        // When ads are already removed, the offer is replaced by the VIP message.
        CommonScript.Instance.ActivateAdblock();
        Assert.Contains(GlobalConst.KvipMsg, Output());
    }

    [Fact]
    public void TheAdblockPanelsShowTheTimeAndThePrice()
    {
        Launch();

        PhoenixAdblock.Instance.ShowAdblockPopUp();
        PhoenixAdblockActivated.Instance.ShowAdblockPopUp();

        Assert.Equal("After official release, only disable Ads for 24 hours", PhoenixAdblock.Instance.OrTopText.text);
        Assert.Equal("<color=#435D80>for only 55 $</color>", PhoenixAdblock.Instance.OrBottomtext.text);
        Assert.Equal("Remove Ads purchase is activated for 24 hours", PhoenixAdblockActivated.Instance.OrToptext.text);
        Assert.True(PhoenixAdblockActivated.Instance.PhoenixAdblockPanel.activeSelf);
    }

    [Fact]
    public void RestoringHandsTheOwnedProductsToPhoenixIAP()
    {
        Launch();
        HomeScript.Instance.RestorePurchaseButton();
        Answer(0);
        Assert.True(PhoenixAdsModel.IsAdsShow);

        UnityPurchasing.purchasesSucceedForTests = true;
        PhoenixIAP.Instance.PurchaseButton(PhoenixIAPModel.TypePurchase.Adblock);
        Answer(0);
        // Ads are switched back on in memory only, so the restore must turn them off from the
        // owned product. No purchase confirmation is shown for it.
        PhoenixAdsModel.IsAdsShow = true;
        Output();

        HomeScript.Instance.RestorePurchaseButton();

        Assert.False(PhoenixAdsModel.IsAdsShow);
        Assert.DoesNotContain(GlobalConst.dadBlockDone, Output());
    }

    [Fact]
    public void SharingSendsTheMessageOrTheScreenshot()
    {
        Launch();
        Output();

        CommonScript.Instance.ShareMessage();
        Assert.Contains("Colour beautiful pictures by number with me!", Output());

        GameController.instance.ShareScreenshot();
        Engine.Run(Time.deltaTime);
        // The shared screenshot is written under the persistent data path with int.MaxValue as its
        // file name.
        string screenshot = Application.persistentDataPath + "/" + int.MaxValue + ".png";
        Assert.True(File.Exists(screenshot));
        Assert.Contains("file://" + screenshot, Output());
        GameController.instance.ShareScreenshot();
        Engine.Run(Time.deltaTime);
        // Counting the pieces after the first split shows that the second share also sends exactly
        // one file link.
        Assert.Single(Output().Split("file://").Skip(1));

        NativeSharehandler.Instance.CaptureScreenShot();
        // The capture needs a little time before the file exists, and sharing leaves the file in
        // place.
        Engine.Run(0.2f);
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "Screenshot.png")));
        NativeSharehandler.Instance.Share();
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "Screenshot.png")));
    }

    [Fact]
    public void TheVersionCheckAsksOnlyForANewerVersion()
    {
        Launch();
        Output();
        // With no newer version code there is no alert. After "Remind me later" (answer 1), the
        // same newer code no longer asks.
        VersionUpdater.Instance.CheckUpdateAvailable();
        Assert.DoesNotContain("ShowAlert", Output());

        VersionModel.VersionCode = "1.1";
        VersionUpdater.Instance.CheckUpdateAvailable();
        Assert.Contains("ShowAlert(" + GlobalConst.VersionUpdate + ", " + GlobalConst.kVersionMsg + ", Update|Remind me later", Output());
        Answer(1);
        VersionUpdater.Instance.CheckUpdateAvailable();
        Assert.DoesNotContain("ShowAlert", Output());

        VersionModel.isHardUpdate = true;
        VersionUpdater.Instance.CheckUpdateAvailable();
        // A hard update is shown even after the reminder was declined, and "Update" is followed by
        // a comma rather than "|Remind me later".
        Assert.Contains("ShowAlert(" + GlobalConst.VersionUpdate + ", " + GlobalConst.kVersionMsg + ", Update,", Output());
    }

    [Fact]
    public void TheWeeklyReminderReplacesTheScheduledOnes()
    {
        Launch();
        string first = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KLocalNotiAndroidId);
        // Launch schedules two notifications. Turning the weekly reminder on replaces them with
        // two new ones, one of which fires after seven days.
        Assert.Equal(2, NotificationManager.scheduled.Count);

        PhoenixNotification.Instance.SetWeeklyNotification(true);
        Assert.Equal(2, NotificationManager.scheduled.Count);
        Assert.DoesNotContain(Convert.ToInt32(first), NotificationManager.scheduled.Keys);
        Assert.Equal(TimeSpan.FromDays(7), NotificationManager.scheduled[Convert.ToInt32(DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KLocalNotiAndroidWeekId))].delay);

        PhoenixNotification.Instance.SetWeeklyNotification(false);
        // Turning it off cancels every scheduled notification and clears the stored id.
        Assert.Empty(NotificationManager.scheduled);
        Assert.Equal(string.Empty, DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KLocalNotiAndroidId));
    }

    [Fact]
    public void WithThePartnerAppTheStoragePermissionComesBeforeTheSettings()
    {
        // Setting this before Launch makes start-up ask for storage permission. The install date
        // is recorded only once that permission is held.
        MarketModel.alreadyCheckpackage = "true";
        Launch();
        Assert.Contains("RequestPermission(WRITE_EXTERNAL_STORAGE) allowed", Output());
        Assert.NotEqual(string.Empty, DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KAppInstalledDate));
    }

    [Fact]
    public void ARefusedPermissionLeadsToTheSettingsPageAndOnFromThere()
    {
        MarketModel.alreadyCheckpackage = "true";
        UniAndroidPermission.userRefuses = true;
        Launch();
        Assert.Contains("ShowAlert(" + GlobalConst.DPermission, Output());
        Assert.Equal(string.Empty, DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KAppInstalledDate));

        // Answer 0 opens the app's settings page. Once permission is granted there, resuming the
        // app and waiting 1.1 seconds finishes the start-up and records the install date.
        Answer(0);
        Assert.Contains("APPLICATION_DETAILS_SETTINGS", Output());
        UniAndroidPermission.userRefuses = false;
        UniAndroidPermission.granted.Add(AndroidPermission.WRITE_EXTERNAL_STORAGE);
        Engine.ApplicationPause(false);
        Engine.Run(1.1f);

        Assert.NotEqual(string.Empty, DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KAppInstalledDate));
    }

    [Fact]
    public void TheRemoveAdsPopUpFollowsGameOversAndTheMixerFollowsTheState()
    {
        Launch();
        // GameOverCount game overs do not open the remove-ads panel; the one after them does.
        for (int i = 0; i < PhoenixRemoveAdsPopModel.GameOverCount; i++)
        {
            GameManager.Instance.GameOver();
        }
        Assert.False(PhoenixAdblock.Instance.PhoenixAdblockPanel.activeSelf);
        GameManager.Instance.GameOver();
        Assert.True(PhoenixAdblock.Instance.PhoenixAdblockPanel.activeSelf);
        Output();

        // While the game is paused the click sound is muted, and it plays again once the state is
        // back to playing.
        GameManager.Instance.Pause();
        PhoenixSound.Instance.ButtonClickSound();
        Assert.DoesNotContain("PlayOneShot", Output());
        GameManager.Instance.Playing();
        PhoenixSound.Instance.ButtonClickSound();
        Assert.Contains("[audio] PlayOneShot(ButtonClick)", Output());
    }
}
