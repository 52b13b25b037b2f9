/*
 * Holds the in-app purchase catalogue as static state. AddProduct rebuilds iapList with a fixed
 * set of entries. SetData then walks that list, picks the current platform's product ID and, for
 * coin entries, reads coin totals from the comma-separated PhoenixStoreModel.Store string. SetData
 * reads iapList as AddProduct left it, so AddProduct has to run first; PhoenixManager calls it
 * during startup. The Current* fields are shared static slots for the purchase in progress.
 */
using System.Collections.Generic;
using UnityEngine;

public class PhoenixIAPModel : MonoBehaviour
{
    /// <summary>
    /// Purchase kinds; None is the value CurrentPurchaseType starts with. AddProduct gives only
    /// Adblock, UnlockAll and Bunch1 to Bunch7 an entry in iapList.
    /// </summary>
    public enum TypePurchase
    {
        Bunch1,
        Bunch2,
        Bunch3,
        Bunch4,
        Bunch5,
        Bunch6,
        Bunch7,
        Bunch8,
        Bunch9,
        Bunch10,
        Bunch11,
        Bunch12,
        Bunch13,
        Bunch14,
        Bunch15,
        Adblock,
        VVIP,
        UnlockAll,
        Pro,
        None,
    }

    internal static string CurrentProductID = string.Empty;
    internal static int CurrentIndex = 0;
    internal static TypePurchase CurrentPurchaseType = TypePurchase.None;
    /// <summary>
    /// Rebuilt by AddProduct and then changed in place by SetData, which writes TotalCoins and
    /// ProductId into its entries.
    /// </summary>
    internal static List<IAPDetails> iapList = new List<IAPDetails>();
    internal static string RemoveAdsPrice = "55 $";
    internal static string StoreSystemType = "H$81U$75Y$77U$72E$72Q$73R$73D$72D$74Y";
    internal static string PhoenixAdblockColor = "#435D80";

    internal static void AddProduct()
    {
        // A fresh list is assigned on every call, so values an earlier SetData wrote are replaced
        // by blank entries.
        iapList = new List<IAPDetails>();
        // Adblock is registered as Consumable on Android but NonConsumable on iOS. SetData never
        // reads a coin total for this type, though it does copy its ID into ProductId.
        iapList.Add(new IAPDetails()
        {
            Type = TypePurchase.Adblock,
            CoinIndex = 0,
            Android_ProductId = "adblock_emojidash",
            Android_ProductType = UnityEngine.Purchasing.ProductType.Consumable,
            iOS_ProductId = "adblock_emojidash",
            iOS_ProductType = UnityEngine.Purchasing.ProductType.NonConsumable
        });
        // UnlockAll has empty IDs on both platforms, so SetData skips it entirely and never writes
        // its ProductId.
        iapList.Add(new IAPDetails()
        {
            Type = TypePurchase.UnlockAll,
            CoinIndex = 0,
            Android_ProductId = string.Empty,
            Android_ProductType = UnityEngine.Purchasing.ProductType.Consumable,
            iOS_ProductId = string.Empty,
            iOS_ProductType = UnityEngine.Purchasing.ProductType.NonConsumable
        });
        // Bunch entries pair Bunch1 to Bunch7 with CoinIndex 0 to 6. SetData only consumes a Store
        // value for a bunch whose platform ID is non-empty, and these IDs are empty here.
        iapList.Add(new IAPDetails()
        {
            Type = TypePurchase.Bunch1,
            CoinIndex = 0,
            Android_ProductId = string.Empty,
            Android_ProductType = UnityEngine.Purchasing.ProductType.Consumable,
            iOS_ProductId = string.Empty,
            iOS_ProductType = UnityEngine.Purchasing.ProductType.Consumable
        });
        iapList.Add(new IAPDetails()
        {
            Type = TypePurchase.Bunch2,
            CoinIndex = 1,
            Android_ProductId = string.Empty,
            Android_ProductType = UnityEngine.Purchasing.ProductType.Consumable,
            iOS_ProductId = string.Empty,
            iOS_ProductType = UnityEngine.Purchasing.ProductType.Consumable
        });
        iapList.Add(new IAPDetails()
        {
            Type = TypePurchase.Bunch3,
            CoinIndex = 2,
            Android_ProductId = string.Empty,
            Android_ProductType = UnityEngine.Purchasing.ProductType.Consumable,
            iOS_ProductId = string.Empty,
            iOS_ProductType = UnityEngine.Purchasing.ProductType.Consumable
        });
        iapList.Add(new IAPDetails()
        {
            Type = TypePurchase.Bunch4,
            CoinIndex = 3,
            Android_ProductId = string.Empty,
            Android_ProductType = UnityEngine.Purchasing.ProductType.Consumable,
            iOS_ProductId = string.Empty,
            iOS_ProductType = UnityEngine.Purchasing.ProductType.Consumable
        });
        iapList.Add(new IAPDetails()
        {
            Type = TypePurchase.Bunch5,
            CoinIndex = 4,
            Android_ProductId = string.Empty,
            Android_ProductType = UnityEngine.Purchasing.ProductType.Consumable,
            iOS_ProductId = string.Empty,
            iOS_ProductType = UnityEngine.Purchasing.ProductType.Consumable
        });
        iapList.Add(new IAPDetails()
        {
            Type = TypePurchase.Bunch6,
            CoinIndex = 5,
            Android_ProductId = string.Empty,
            Android_ProductType = UnityEngine.Purchasing.ProductType.Consumable,
            iOS_ProductId = string.Empty,
            iOS_ProductType = UnityEngine.Purchasing.ProductType.Consumable
        });
        iapList.Add(new IAPDetails()
        {
            Type = TypePurchase.Bunch7,
            CoinIndex = 6,
            Android_ProductId = string.Empty,
            Android_ProductType = UnityEngine.Purchasing.ProductType.Consumable,
            iOS_ProductId = string.Empty,
            iOS_ProductType = UnityEngine.Purchasing.ProductType.Consumable
        });
    }

    /// <summary>
    /// innerIndex advances only for coin entries that have a platform ID, so the Nth such entry in
    /// list order takes the Nth comma-separated Store value. Adblock, UnlockAll and entries with
    /// empty IDs consume none. If more qualifying entries exist than Store values,
    /// allProductID[innerIndex] throws IndexOutOfRangeException.
    /// </summary>
    public static void SetData()
    {
        string[] allProductID = PhoenixStoreModel.Store.Split(',');

        int innerIndex = 0;
        for (int i = 0; i < iapList.Count; i++)
        {
            // Android reads the Android_* fields; every other platform, the editor included, takes
            // the iOS branch below.
            if (Application.platform == RuntimePlatform.Android)
            {
                if (iapList[i].Android_ProductId != string.Empty)
                {
                    if (iapList[i].Type != TypePurchase.Adblock && iapList[i].Type != TypePurchase.UnlockAll)
                    {
                        int valueString = 0;
                        // A Store value may be one number or several joined by '+', which are
                        // summed. With Store "50,100+20", the first coin entry gets "50" and the
                        // second gets "120".
                        string[] equalString = allProductID[innerIndex].Split('+');
                        if (equalString.Length == 1)
                        {
                            valueString = AlneZo.DefaultValues.Int(equalString[0]);
                        }
                        else
                        {
                            for (int equalIndex = 0; equalIndex < equalString.Length; equalIndex++)
                            {
                                valueString = valueString + AlneZo.DefaultValues.Int(equalString[equalIndex]);
                            }
                        }
                        iapList[i].TotalCoins = valueString.ToString();
                        innerIndex++;
                    }
                    // ProductId is copied for every entry with a non-empty Android ID, Adblock
                    // included, whether or not a coin total was read.
                    iapList[i].ProductId = iapList[i].Android_ProductId;
                }
            }
            else
            {
                // Same steps as the Android branch, using the iOS fields; the same Store string
                // and innerIndex order apply.
                if (iapList[i].iOS_ProductId != string.Empty)
                {
                    if (iapList[i].Type != TypePurchase.Adblock && iapList[i].Type != TypePurchase.UnlockAll)
                    {
                        int valueString = 0;
                        string[] equalString = allProductID[innerIndex].Split('+');
                        if (equalString.Length == 1)
                        {
                            valueString = AlneZo.DefaultValues.Int(equalString[0]);
                        }
                        else
                        {
                            for (int equalIndex = 0; equalIndex < equalString.Length; equalIndex++)
                            {
                                valueString = valueString + AlneZo.DefaultValues.Int(equalString[equalIndex]);
                            }
                        }
                        iapList[i].TotalCoins = valueString.ToString();
                        innerIndex++;
                    }
                    iapList[i].ProductId = iapList[i].iOS_ProductId;
                }
            }
        }
    }
}
