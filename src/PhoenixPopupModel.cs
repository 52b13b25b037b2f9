/*
 * Holds the text, layout and click handling for every game popup, keyed by BtnCondition. Awake
 * fills the static msgList with Messages entries through MessageInfo. UpdateItem rewrites an
 * entry's message and can pass its condition to MobileNativeRequest. PhoenixPopup reads the static
 * CustomPopUp fields, ButtonType and PopupType to draw the panel, and reports presses back to
 * ButtonClick. ButtonClick picks an action from PopupType and the pressed button, then resets
 * PopupType to None.
 */
using AlneZo;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


public class PhoenixPopupModel : MonoBehaviour
{
    /// <summary>
    /// Names the situation a popup belongs to; ButtonClick chooses its action from this value.
    /// StoreRatingButton, GoHome, ResetPage, HomeRemoveAds, CharacterUnlock and None have no
    /// msgList entry, so UpdateItem changes nothing for them.
    /// </summary>
    public enum BtnCondition
    {
        CompulsoryRating,
        StoreRatingButton,
        RatingButton,
        GoHome,
        ResetPage,
        HomeRemoveAds,
        MoreGamesShow,
        Internet,
        VersionHard,
        VersionSoft,
        AdblockActivate,
        AdblockActivated,
        AdblockAlreadyActivate,
        VIPAlreadyActivate,
        RestoreSuccessfull,
        UnlockDone,
        UnlockAlready,
        CharacterUnlock,
        CharacterNotEnoghCoin,
        None,
        Permission,
        PurchaseDone,
        NotEnoghCoins,
        ReviveCoins,
        ServerMaintance,
        CrossPromoInfo,
        Exit,
        WatchVideoPoor,
        WatchVideo,
        WatchVideoAvailable,
        Reset,
    }

    /// <summary>
    /// This enum is used two ways: as a popup's layout, meaning how many buttons it shows, and in
    /// ButtonClick as the button that was pressed, where OneButton is the first button.
    /// </summary>
    public enum BtnType
    {
        OneButton,
        TwoButton,
        ThreeButton
    }

    /// <summary>
    /// One popup definition. In two-button entries, btnText1 goes with the first-button action in
    /// ButtonClick, such as opening the store, buying or replaying, and btnText2 goes with the
    /// second.
    /// </summary>
    public class Messages
    {
        public string Message { get; set; }
        public string Title { get; set; }
        public string btnText1 { get; set; }
        public string btnText2 { get; set; }
        public string btnText3 { get; set; }
        public BtnType btnType { get; set; }
        public BtnCondition btnCondition { get; set; }
        public bool isInternet { get; set; }
        public bool showCutomPop { get; set; }
    }

    /// <summary>
    /// The list is static and shared by every instance, and nothing here clears it, so each
    /// MessageInfo call appends another full set of 25 entries.
    /// </summary>
    internal static List<Messages> msgList = new List<Messages>();
    /// <summary>
    /// Condition of the popup currently open. PhoenixPopup passes it to ButtonClick, which sets it
    /// back to None after each press.
    /// </summary>
    internal static BtnCondition PopupType = BtnCondition.None;
    /// <summary>
    /// Layout that PhoenixPopup.CustomPopUp draws. Inside ButtonClick, the parameter with the same
    /// name hides this field.
    /// </summary>
    internal static BtnType ButtonType = BtnType.OneButton;
    internal static bool IsCustomAlwaysPopUp = false;
    /// <summary>
    /// Title, message and button labels that PhoenixPopup.CustomPopUp shows; an empty title hides
    /// the title text.
    /// </summary>
    internal static string CustomPopUpTitle = string.Empty;
    internal static string CustomPopUpMsg = string.Empty;
    internal static string CustomPopUpButtonText1 = string.Empty;
    internal static string CustomPopUpButtonText2 = string.Empty;
    internal static string CustomPopUpButtonText3 = string.Empty;
    internal static bool IsCustomPopUpOpen = false;

    void Awake()
    {
        // Runs on every Awake, so each new PhoenixPopupModel adds its entries to the shared list
        // again; UpdateItem then edits all copies alike.
        MessageInfo();
    }

    public void MessageInfo()
    {
        // Each entry sets every field, empty strings included, so no Messages string property is
        // left null.
        msgList.Add(new Messages
        {
            Title = GlobalConst.kOopsTitle,
            Message = GlobalConst.kWatchVideoMsg,
            btnText1 = GlobalConst.kOk,
            btnText2 = string.Empty,
            btnText3 = string.Empty,
            btnType = BtnType.OneButton,
            btnCondition = BtnCondition.WatchVideoAvailable,
            isInternet = false,
            showCutomPop = false,
        });


        msgList.Add(new Messages()
        {
            Title = GlobalConst.kOopsTitle,
            Message = GlobalConst.kCrossPromoMsg,
            btnText1 = GlobalConst.kOk,
            btnText2 = string.Empty,
            btnText3 = string.Empty,
            btnType = BtnType.OneButton,
            btnCondition = BtnCondition.CrossPromoInfo,
            isInternet = false,
            showCutomPop = false,
        });

        msgList.Add(new Messages
        {
            Title = GlobalConst.kNotEnoughTitle,
            Message = GlobalConst.kNoCoinmsg,
            btnText1 = GlobalConst.DOkT,
            btnText2 = GlobalConst.kNo,
            btnText3 = string.Empty,
            btnType = BtnType.TwoButton,
            btnCondition = BtnCondition.NotEnoghCoins,
            isInternet = false,
            showCutomPop = false,
        });

        msgList.Add(new Messages
        {
            Title = GlobalConst.kupgradation,
            Message = GlobalConst.kUnderMaintain,
            btnText1 = GlobalConst.kOk,
            btnText2 = string.Empty,
            btnText3 = string.Empty,
            btnType = BtnType.OneButton,
            btnCondition = BtnCondition.ServerMaintance,
            isInternet = false,
            showCutomPop = false,
        }); 

        // Only this entry and the AdblockActivate entry set isInternet.
        msgList.Add(new Messages()
        {
            Title = GlobalConst.DInternet,
            Message = GlobalConst.kNetMsg,
            btnText1 = GlobalConst.KOkay,
            btnText2 = string.Empty,
            btnText3 = string.Empty,
            btnType = BtnType.OneButton,
            btnCondition = BtnCondition.Internet,
            isInternet = true,
            showCutomPop = false,
        });

        msgList.Add(new Messages()
        {
            Title = GlobalConst.DgetVIP,
            Message = GlobalConst.DVipMsg,
            btnText1 = GlobalConst.KOkay,
            btnText2 = string.Empty,
            btnText3 = string.Empty,
            btnType = BtnType.OneButton,
            btnCondition = BtnCondition.VIPAlreadyActivate,
            isInternet = false,
            showCutomPop = false,
        });

        // AdblockAlreadyActivate and AdblockActivated share a title and differ only in their
        // message.
        msgList.Add(new Messages()
        {
            Title = GlobalConst.DVIPT,
            Message = GlobalConst.KvipMsg,
            btnText1 = GlobalConst.KOkay,
            btnText2 = string.Empty,
            btnText3 = string.Empty,
            btnType = BtnType.OneButton,
            btnCondition = BtnCondition.AdblockAlreadyActivate,
            isInternet = false,
            showCutomPop = false,
        });

        msgList.Add(new Messages()
        {
            Title = GlobalConst.DVIPT,
            Message = GlobalConst.dadBlockDone,
            btnText1 = GlobalConst.KOkay,
            btnText2 = string.Empty,
            btnText3 = string.Empty,
            btnType = BtnType.OneButton,
            btnCondition = BtnCondition.AdblockActivated,
            isInternet = false,
            showCutomPop = false,
        });

        msgList.Add(new Messages()
        {
            Title = GlobalConst.kOopsTitle,
            Message = GlobalConst.dUnlockMsg,
            btnText1 = GlobalConst.KOkay,
            btnText2 = string.Empty,
            btnText3 = string.Empty,
            btnType = BtnType.OneButton,
            btnCondition = BtnCondition.UnlockDone,
            isInternet = false,
            showCutomPop = false,
        });

        msgList.Add(new Messages()
        {
            Title = GlobalConst.dpurchase,
            Message = GlobalConst.dUnlockMsg,
            btnText1 = GlobalConst.KOkay,
            btnText2 = string.Empty,
            btnText3 = string.Empty,
            btnType = BtnType.OneButton,
            btnCondition = BtnCondition.PurchaseDone,
            isInternet = false,
            showCutomPop = false,
        });

        msgList.Add(new Messages()
        {
            Title = GlobalConst.DInternet,
            Message = GlobalConst.dRestoreDone,
            btnText1 = GlobalConst.KOkay,
            btnText2 = string.Empty,
            btnText3 = string.Empty,
            btnType = BtnType.OneButton,
            btnCondition = BtnCondition.RestoreSuccessfull,
            isInternet = false,
            showCutomPop = false,
        });

        msgList.Add(new Messages()
        {
            Title = GlobalConst.dadBlock,
            Message = GlobalConst.dAdblockMsg,
            btnText1 = GlobalConst.dYes,
            btnText2 = GlobalConst.KCancel,
            btnText3 = string.Empty,
            btnType = BtnType.TwoButton,
            btnCondition = BtnCondition.AdblockActivate,
            isInternet = true,
            showCutomPop = false,
        });

        // The title is joined once, when MessageInfo runs, so it carries GameName as it was at
        // that moment. RatingButton and CompulsoryRating share the same texts but differ in
        // ButtonClick, where only the compulsory one records a skip when declined.
        msgList.Add(new Messages()
        {
            Title = GlobalConst.dRatingT + PhoenixGameInfoModel.GameName,
            Message = GlobalConst.dratingMsg,
            btnText1 = GlobalConst.kRateNow,
            btnText2 = GlobalConst.dNotInterest,
            btnText3 = string.Empty,
            btnType = BtnType.TwoButton,
            btnCondition = BtnCondition.RatingButton,
            isInternet = false,
            showCutomPop = false,
        });

        msgList.Add(new Messages()
        {
            Title = GlobalConst.DplayMore,
            Message = GlobalConst.DplayMoreMsg,
            btnText1 = GlobalConst.DLetgo,
            btnText2 = GlobalConst.kNo,
            btnText3 = string.Empty,
            btnType = BtnType.TwoButton,
            btnCondition = BtnCondition.MoreGamesShow,
            isInternet = false,
            showCutomPop = false,
        });

        // VersionSoft has a second button, whose press stores the version code; VersionHard has
        // only the update button.
        msgList.Add(new Messages()
        {
            Title = GlobalConst.VersionUpdate,
            Message = GlobalConst.kVersionMsg,
            btnText1 = GlobalConst.KUpdate,
            btnText2 = GlobalConst.kRemindme,
            btnText3 = string.Empty,
            btnType = BtnType.TwoButton,
            btnCondition = BtnCondition.VersionSoft,
            isInternet = false,
            showCutomPop = false,
        });

        msgList.Add(new Messages()
        {
            Title = GlobalConst.VersionUpdate,
            Message = GlobalConst.kVersionMsg,
            btnText1 = GlobalConst.KUpdate,
            btnText2 = string.Empty,
            btnText3 = string.Empty,
            btnType = BtnType.OneButton,
            btnCondition = BtnCondition.VersionHard,
            isInternet = false,
            showCutomPop = false,
        });

        msgList.Add(new Messages()
        {
            Title = GlobalConst.kOopsTitle,
            Message = GlobalConst.kcUnlockMsg,
            btnText1 = GlobalConst.KOkay,
            btnText2 = string.Empty,
            btnText3 = string.Empty,
            btnType = BtnType.OneButton,
            btnCondition = BtnCondition.UnlockAlready,
            isInternet = false,
            showCutomPop = false,
        });

        msgList.Add(new Messages()
        {
            Title = GlobalConst.kNoCoinsTitle,
            Message = GlobalConst.dCharacterMsg,
            btnText1 = GlobalConst.KOkay,
            btnText2 = GlobalConst.KCancel,
            btnText3 = string.Empty,
            btnType = BtnType.OneButton,
            btnCondition = BtnCondition.CharacterNotEnoghCoin,
            isInternet = false,
            showCutomPop = false,
        });

        msgList.Add(new Messages()
        {
            Title = GlobalConst.DPermission,
            Message = GlobalConst.kPermMsg,
            btnText1 = GlobalConst.kOpenSettings,
            btnText2 = string.Empty,
            btnText3 = string.Empty,
            btnType = BtnType.OneButton,
            btnCondition = BtnCondition.Permission,
            isInternet = false,
            showCutomPop = false,
        });

        msgList.Add(new Messages()
        {
            Title = GlobalConst.dRatingT + PhoenixGameInfoModel.GameName,
            Message = GlobalConst.dratingMsg,
            btnText1 = GlobalConst.kRateNow,
            btnText2 = GlobalConst.dNotInterest,
            btnText3 = string.Empty,
            btnType = BtnType.TwoButton,
            btnCondition = BtnCondition.CompulsoryRating,
            isInternet = false,
            showCutomPop = false,
        });

        // ReviveCoins has two buttons but no case in ButtonClick, so its presses only reset
        // PopupType.
        msgList.Add(new Messages()
        {
            Title = GlobalConst.kNoCoinsTitle,
            Message = GlobalConst.dReviveMsg,
            btnText1 = GlobalConst.dYes,
            btnText2 = GlobalConst.kNo,
            btnText3 = string.Empty,
            btnType = BtnType.TwoButton,
            btnCondition = BtnCondition.ReviveCoins,
            isInternet = false,
            showCutomPop = false,
        });

        msgList.Add(new Messages()
        {
            Title = GlobalConst.kExitTitle,
            Message = GlobalConst.dExitMsg,
            btnText1 = GlobalConst.dYes,
            btnText2 = GlobalConst.kNo,
            btnText3 = string.Empty,
            btnType = BtnType.TwoButton,
            btnCondition = BtnCondition.Exit,
            isInternet = false,
            showCutomPop = false,
        });

        msgList.Add(new Messages()
        {
            Title = GlobalConst.kOopsTitle,
            Message = GlobalConst.kWaitVideoMsg,
            btnText1 = GlobalConst.KOkay,
            btnText2 = string.Empty,
            btnText3 = string.Empty,
            btnType = BtnType.OneButton,
            btnCondition = BtnCondition.WatchVideo,
            isInternet = false,
            showCutomPop = false,
        });

        msgList.Add(new Messages()
        {
            Title = GlobalConst.kOopsTitle,
            Message = GlobalConst.dPoorConection,
            btnText1 = GlobalConst.KOkay,
            btnText2 = string.Empty,
            btnText3 = string.Empty,
            btnType = BtnType.OneButton,
            btnCondition = BtnCondition.WatchVideoPoor,
            isInternet = false,
            showCutomPop = false,
        });

        // Reset's first button leads to ResetData, which replays the game.
        msgList.Add(new Messages()
        {
            Title = GlobalConst.kReset,
            Message = GlobalConst.kResetMsg,
            btnText1 = GlobalConst.dYes,
            btnText2 = GlobalConst.kNo,
            btnText3 = string.Empty,
            btnType = BtnType.TwoButton,
            btnCondition = BtnCondition.Reset,
            isInternet = false,
            showCutomPop = false,
        });
    }

    /// <summary>
    /// Update the popup message
    /// </summary>
    /// <param name="btc">Popup Type</param>
    /// <param name="msg">New Msg</param>
    /// <param name="isPopupShow">if true, display popup otherwise not</param>
    public static void UpdateItem(BtnCondition btc, string msg, bool isPopupShow = false)
    {
        // Every entry with this condition gets the new message, so duplicates from repeated
        // MessageInfo calls stay in step. Other conditions keep their messages, even ones with the
        // same texts, such as CompulsoryRating when RatingButton is updated. For example,
        // UpdateItem(BtnCondition.NotEnoghCoins, text, true) changes that message and then passes
        // NotEnoghCoins to MobileNativeRequest.NativeRequest.
        foreach (var item in msgList.Where(r => r.btnCondition == btc))
        {
            item.Message = msg;
        }

        if (isPopupShow)
        {
            MobileNativeRequest.NativeRequest(btc);
        }
    }

    /// <summary>
    /// btnCondition is normally PopupType, and ButtonType is the pressed position sent by
    /// PhoenixPopup. The first button runs each condition's main action, and the second reaches
    /// only the decline handlers. ThreeButton, and conditions not listed here such as Internet or
    /// UnlockDone, do nothing except reset PopupType.
    /// </summary>
    public static void ButtonClick(BtnCondition btnCondition, BtnType ButtonType)
    {
        if (ButtonType == BtnType.OneButton)
        {
            if (btnCondition == BtnCondition.MoreGamesShow)
            {
                MoreGames(1);
            }
            else if (btnCondition == BtnCondition.RatingButton ||
                btnCondition == BtnCondition.CompulsoryRating || btnCondition == BtnCondition.StoreRatingButton)
            {
                RateUs(1, btnCondition);
            }
            else if (btnCondition == BtnCondition.VersionHard || btnCondition == BtnCondition.VersionSoft)
            {
                VersionUpdate(1, btnCondition);
            }
            else if (btnCondition == BtnCondition.AdblockActivate)
            {
                Adblock(1);
            }
            else if (btnCondition == BtnCondition.Permission)
            {
                AndroidPermission(1);
            }
            else if (btnCondition == BtnCondition.NotEnoghCoins)
            {
                NotEnoghCoin(1);
            }
            else if (btnCondition == BtnCondition.Reset)
            {
                ResetData(1);
            }
            else if (btnCondition == BtnCondition.Exit)
            {
                // Exit quits only on the first button; the second-button branch has no Exit case.
                Application.Quit();
            }
        }
        else if (ButtonType == BtnType.TwoButton)
        {
            // Each handler receives the position as 1 or 2 and ignores any number it has no branch
            // for.
            if (btnCondition == BtnCondition.MoreGamesShow)
            {
                MoreGames(2);
            }
            else if (btnCondition == BtnCondition.RatingButton ||
                btnCondition == BtnCondition.CompulsoryRating || btnCondition == BtnCondition.StoreRatingButton)
            {
                RateUs(2, btnCondition);
            }
            else if (btnCondition == BtnCondition.VersionHard || btnCondition == BtnCondition.VersionSoft)
            {
                VersionUpdate(2, btnCondition);
            }
            else if (btnCondition == BtnCondition.AdblockActivate)
            {
                Adblock(2);
            }
            else if (btnCondition == BtnCondition.NotEnoghCoins)
            {
                NotEnoghCoin(2);
            }
            else if (btnCondition == BtnCondition.Reset)
            {
                ResetData(2);
            }
        }
        // PopupType is reset after every press, handled or not, so a later press without a new
        // PopupType finds None and does nothing.
        PopupType = BtnCondition.None;
    }

    private static void NotEnoghCoin(int btnIndex)
    {
    }

    private static void ResetData(int btnIndex)
    {
        // Only the first button replays the game through GameController; the second leaves the
        // game as it is.
        if (btnIndex == 1)
        {
            GameController.instance.ReplayGame();
        }
    }

    private static void MoreGames(int btnIndex)
    {
        // Only the first button opens PhoenixGameInfoModel.HomePage.
        if (btnIndex == 1)
        {
            Application.OpenURL(PhoenixGameInfoModel.HomePage);
        }
    }

    private static void RateUs(int btnIndex, BtnCondition btn)
    {
        // The first button opens the store page. On iOS the URL is the prefix, the app id and the
        // StoreRating suffix joined; on Android it is the prefix and the bundle identifier. Other
        // platforms open nothing but still save the current app version under KRateUsVersion.
        if (btnIndex == 1)
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                Application.OpenURL(GlobalConst.kiOSreFIX + PhoenixGameInfoModel.IosAppId + GlobalConst.StoreRating);
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                Application.OpenURL(GlobalConst.kandroidreFIX + Application.identifier);
            }
            DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KRateUsVersion, Application.version, true);
        }
        else if (btnIndex == 2)
        {
            // Declining the compulsory prompt sets PhoenixRatingModel.isThisTimeSkipRating;
            // declining an ordinary RatingButton prompt records nothing.
            if (btn == BtnCondition.CompulsoryRating)
            {
                PhoenixRatingModel.isThisTimeSkipRating = true;
            }
        }
    }

    private static void VersionUpdate(int btnIndex, BtnCondition btnCondition)
    {
        // Only VersionSoft has a second button. Pressing it saves VersionModel.VersionCode under
        // KHardPopUpVersion without opening the store.
        if (btnIndex == 2)
        {
            if (btnCondition == BtnCondition.VersionSoft)
            {
                DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KHardPopUpVersion, VersionModel.VersionCode, true);
            }
        }
        else if (btnIndex == 1)
        {
            // Unlike RateUs, the iOS URL here has no StoreRating suffix.
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                Application.OpenURL(GlobalConst.kiOSreFIX + PhoenixGameInfoModel.IosAppId);
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                Application.OpenURL(GlobalConst.kandroidreFIX + Application.identifier);
            }
            // VersionSoft saves the version code whichever button is pressed; VersionHard instead
            // sets VersionModel.isHardUpdate.
            if (btnCondition == BtnCondition.VersionSoft)
            {
                DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KHardPopUpVersion, VersionModel.VersionCode, true);
            }
            else
            {
                VersionModel.isHardUpdate = true;
            }
        }
    }

    private static void Adblock(int btnIndex)
    {
        // The first button starts the Adblock purchase through PhoenixIAP; the second does
        // nothing.
        if (btnIndex == 1)
        {
            PhoenixIAP.Instance.PurchaseButton(PhoenixIAPModel.TypePurchase.Adblock);
        }
    }

    private static void AndroidPermission(int btnIndex)
    {
        // This is reached only through the first button, because ButtonClick's second-button
        // branch has no Permission case.
        if (btnIndex == 1)
        {
            PhoenixAndroidPermission.Instance.AndroidPermissionPage();
        }
    }

    private static void MarketingImpression(int btnIndex)
    {
        // On the first button, stores DateTime.Now.Ticks, the local time counted in 100-nanosecond
        // units, as a string in PhoenixAdsModel.InterstitialTimeTicks.
        if (btnIndex == 1)
        {
            PhoenixAdsModel.InterstitialTimeTicks = System.DateTime.Now.Ticks.ToString();
        }
    }
}
