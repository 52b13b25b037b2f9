/*
 * Handles in-app purchase requests and their results. PurchaseButton finds the first catalogue
 * entry of the requested type in PhoenixIAPModel.iapList. It stores that entry's platform product
 * id, coin index and the type in PhoenixIAPModel's shared fields, then calls
 * PhoenixIAPManager.PurchaseItem. RestorePurchaseDone maps a comma-separated list of restored
 * product ids back onto the same catalogue and calls the matching completion method with isRestore
 * set. The completion methods skip their popup during a restore and stop early while
 * PhoenixSecurityModel.isCheat is set, and BunchDone reads the stored CurrentIndex.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using AlneZo;

/// <summary>
/// This script was manage the button purchase from store
/// and perform action based on type of purchase
/// </summary>
public class PhoenixIAP : Singleton<PhoenixIAP>
{
    public void PurchaseButton(PhoenixIAPModel.TypePurchase type)
    {
        // Purchases are refused only when both flags are set; either flag alone lets the purchase
        // go ahead.
        if (PhoenixSecurityModel.isFull && PhoenixSecurityModel.isCheat)
        {
            return;
        }
        if (type == PhoenixIAPModel.TypePurchase.Adblock)
        {
            // Ads count as already removed only when the stored value reads FALSE in any letter
            // case, such as the "false" that AdblockDone writes. In that case a popup is shown and
            // no purchase starts.
            string _checkAdsRemoved = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KIsAdsShow, string.Empty);
            if (_checkAdsRemoved.ToUpper() == "FALSE")
            {
                MobileNativeRequest.NativeRequest(PhoenixPopupModel.BtnCondition.AdblockAlreadyActivate);
                return;
            }
        }
        // If several entries share the type, only the first is used. If none match,
        // CurrentProductID and CurrentIndex keep their earlier values, while CurrentPurchaseType
        // is still updated and PurchaseItem is still called.
        List<IAPDetails> iapDetails = PhoenixIAPModel.iapList.Where(a => a.Type == type).ToList();
        if (iapDetails.ToList().Count > 0)
        {
            // Every platform other than Android takes the iOS product id.
            if (Application.platform == RuntimePlatform.Android)
            {
                PhoenixIAPModel.CurrentProductID = iapDetails.ToList().First().Android_ProductId;
            }
            else
            {
                PhoenixIAPModel.CurrentProductID = iapDetails.ToList().First().iOS_ProductId;
            }
            // The coin index is saved so BunchDone can match catalogue entries against it.
            PhoenixIAPModel.CurrentIndex = iapDetails.ToList().First().CoinIndex;
        }
        PhoenixIAPModel.CurrentPurchaseType = type;
        PhoenixIAPManager.Instance.PurchaseItem();
    }
    /// <summary>
    /// When click restore button this will be call and perform
    /// action based on product id
    /// </summary>
    public void RestorePurchaseDone(string productArray)
    {
        MobileNativeRequest.NativeRequest(PhoenixPopupModel.BtnCondition.AdblockAlreadyActivate);
        if (productArray != string.Empty)
        {
            // Ids are compared by exact string equality. For example, "x,y" splits into "x" and
            // "y", and each piece must equal a catalogue id character for character.
            string[] _arr = productArray.Split(new char[] { ',' });
            // Every catalogue item is checked against every restored id, and a completion method
            // runs once per match, so an id listed twice triggers it twice.
            foreach (var item in PhoenixIAPModel.iapList)
            {
                if (item.Type == PhoenixIAPModel.TypePurchase.Adblock)
                {
                    for (int i = 0; i < _arr.Length; i++)
                    {
                        if (Application.platform == RuntimePlatform.Android)
                        {
                            if (_arr[i] == item.Android_ProductId)
                            {
                                AdblockDone(true);
                            }
                        }
                        else
                        {
                            if (_arr[i] == item.iOS_ProductId)
                            {
                                AdblockDone(true);
                            }
                        }
                    }
                }
                // UnlockAll entries are matched the same way as the adblock entries above.
                if (item.Type == PhoenixIAPModel.TypePurchase.UnlockAll)
                {
                    for (int i = 0; i < _arr.Length; i++)
                    {
                        if (Application.platform == RuntimePlatform.Android)
                        {
                            if (_arr[i] == item.Android_ProductId)
                            {
                                UnlockAllDone(true);
                            }
                        }
                        else
                        {
                            if (_arr[i] == item.iOS_ProductId)
                            {
                                UnlockAllDone(true);
                            }
                        }
                    }
                }
                // Pro entries follow the same exact-id matching per platform.
                if (item.Type == PhoenixIAPModel.TypePurchase.Pro)
                {
                    for (int i = 0; i < _arr.Length; i++)
                    {
                        if (Application.platform == RuntimePlatform.Android)
                        {
                            if (_arr[i] == item.Android_ProductId)
                            {
                                ProDone(true);
                            }
                        }
                        else
                        {
                            if (_arr[i] == item.iOS_ProductId)
                            {
                                ProDone(true);
                            }
                        }
                    }
                }
                // VVIP entries follow the same exact-id matching per platform.
                if (item.Type == PhoenixIAPModel.TypePurchase.VVIP)
                {
                    for (int i = 0; i < _arr.Length; i++)
                    {
                        if (Application.platform == RuntimePlatform.Android)
                        {
                            if (_arr[i] == item.Android_ProductId)
                            {
                                VVIPDone(true);
                            }
                        }
                        else
                        {
                            if (_arr[i] == item.iOS_ProductId)
                            {
                                VVIPDone(true);
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// This is Adblock purchase done listener
    /// </summary>
    public void AdblockDone(bool isRestore)
    {
        // RestorePurchaseDone requests its own popup up front, so restores skip this confirmation.
        if (!isRestore)
        {
            MobileNativeRequest.NativeRequest(PhoenixPopupModel.BtnCondition.AdblockActivated);
        }
        // With the cheat flag set, nothing is saved and ads stay enabled, even though the popup
        // above may already have been requested.
        if (PhoenixSecurityModel.isCheat) { return; }
        // This "false" value is what PurchaseButton later reads to refuse a second adblock
        // purchase.
        DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KIsAdsShow, "false", true);
        PhoenixAdsModel.IsAdsShow = false;
        PhoenixAdsModel.Is_Admin_AdsShow = false;
        DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KIsFirstPurchaseDone, "true", true);
        // The banner is removed straight away, while the saved flag keeps ads off on later reads.
        PhoenixAds.Instance.RemoveBannerAds();
    }
    /// <summary>
    /// This is All Unlocked purchase done listener
    /// </summary>
    public void UnlockAllDone(bool isRestore)
    {
        if (!isRestore)
        {
            // The popup is requested before the cheat check, so it appears whether or not the flag
            // is set.
            MobileNativeRequest.NativeRequest(PhoenixPopupModel.BtnCondition.PurchaseDone);
        }
        if (PhoenixSecurityModel.isCheat) { return; }
    }

    /// <summary>
    /// This is Pro Version purchase done listener
    /// </summary>
    public void ProDone(bool isRestore)
    {
      if (!isRestore)
      {
        MobileNativeRequest.NativeRequest(PhoenixPopupModel.BtnCondition.PurchaseDone);
      }
      if (PhoenixSecurityModel.isCheat) { return; }
    }

    /// <summary>
    /// This is VVIP Version purchase done listener
    /// </summary>
    public void VVIPDone(bool isRestore)
    {
        if (!isRestore)
        {
            MobileNativeRequest.NativeRequest(PhoenixPopupModel.BtnCondition.PurchaseDone);
        }
        if (PhoenixSecurityModel.isCheat) { return; }

    }
    /// <summary>
    /// This script will checK COins bunch
    /// </summary>
    public void BunchDone()
    {
        // Entries are matched on the CurrentIndex that PurchaseButton stored. FirstPurchase runs
        // only when at least one catalogue entry has that coin index.
        List<IAPDetails> iapDetails = PhoenixIAPModel.iapList.Where(a => a.CoinIndex == PhoenixIAPModel.CurrentIndex).ToList();
        if (iapDetails.ToList().Count > 0)
        {
            PhoenixRemoveAdsPop.FirstPurchase();
        }
    }
}
