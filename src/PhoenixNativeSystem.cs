/*
 * Decides when the app should ask for a rating, using values DatabaseScript stores and
 * PhoenixRatingModel settings. IsRateAfterPlayGame applies the compulsory-rating rules.
 * NotPlayingUntilRateUs uses it to open the compulsory rating popup through MobileNativeRequest.
 * IsRateUsAgain answers whether a repeat request is allowed.
 */
using AlneZo;
using System;
using UnityEngine;

public class PhoenixNativeSystem : MonoBehaviour
{
    public static PhoenixNativeSystem Instance;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Returns false after asking for the compulsory rating, and true when no request is due or the
    /// device is offline.
    /// </summary>
    public bool NotPlayingUntilRateUs()
    {
        if (IsRateAfterPlayGame() && Application.internetReachability != NetworkReachability.NotReachable)
        {
            MobileNativeRequest.NativeRequest(PhoenixPopupModel.BtnCondition.CompulsoryRating);
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Any stored first-purchase value means no further rating requests. Returns false if this
    /// version was already rated. Otherwise, from the store it returns true, and elsewhere only on
    /// a day other than the install date, compared in the "yyyy MM dd" form PhoenixAPI stores.
    /// </summary>
    public bool IsRateUsAgain(bool isStore)
    {
        string tempString = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KIsFirstPurchaseDone);
        if (tempString == string.Empty)
        {
            tempString = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KRateUsVersion);
            if (tempString == Application.version)
            {
                return false;
            }
            else
            {
                if (isStore)
                {
                    return true;
                }
                else
                {
                    tempString = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KAppInstalledDate);
                    if (tempString != DateTime.Now.ToString("yyyy MM dd"))
                    {
                        return true;
                    }
                    return false;
                }
            }
        }
        return false;
    }

    public bool IsRateAfterPlayGame()
    {
        // With no stored install time the current ticks are used, so elapsed time is about zero
        // and the result is false unless CompulsorySec is zero or less.
        string tempString = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KAppInstalledTime, DateTime.Now.Ticks.ToString());
        DateTime installedtime = new DateTime(Convert.ToInt64(tempString));
        // Both times are tick counts. If CompulsorySec is "600" and the app was installed 700
        // seconds ago, the check passes and the version check follows.
        if (DateTime.Now.Subtract(installedtime).TotalSeconds >= Convert.ToDouble(PhoenixRatingModel.CompulsorySec))
        {
            tempString = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KRateUsVersion);
            if (tempString == Application.version)
            {
                return false;
            }
            // Once an update time is stored, CompulsorySec must also have passed since that
            // update; isThisTimeSkipRating can still veto either path.
            tempString = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KAppUpdatedTime);
            if (tempString == string.Empty)
            {
                if (PhoenixRatingModel.isThisTimeSkipRating)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                DateTime updatedTime = new DateTime(Convert.ToInt64(tempString));
                if (DateTime.Now.Subtract(updatedTime).TotalSeconds >= Convert.ToDouble(PhoenixRatingModel.CompulsorySec))
                {
                    if (PhoenixRatingModel.isThisTimeSkipRating)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        else
        {
            return false;
        }
    }
}
