/*
 * Wraps UniAndroidPermission for the two permissions the startup flow uses, write storage and fine
 * location, and routes their results. currentPermission remembers which request is pending, so the
 * shared callbacks can tell the two apart. An allowed write-storage request chains to the location
 * request and resumes PhoenixAPI through PermissionDone, while a denied one passes
 * BtnCondition.Permission to MobileNativeRequest. AndroidPermissionPage opens the system settings
 * page for the app, and OnApplicationPause acts on the result when the app resumes.
 */
using AlneZo;
using PhoenixLibrary;
using System;
using UnityEngine;
using static UniAndroidPermission;
using static PhoenixPopupModel;

public class PhoenixAndroidPermission : Singleton<PhoenixAndroidPermission>
{
    internal static AndroidPermission currentPermission;
    /// <summary>
    /// Set while the settings page opened by AndroidPermissionPage may be in front. It is cleared
    /// when the resume is handled with permission granted, when launching the page fails, or in
    /// OnAllow.
    /// </summary>
    internal static bool IsPermissionOpen = false;

    /// <summary>
    /// Caches the first write-storage check as the text "True" or "False"; an empty string means no
    /// check has been made yet.
    /// </summary>
    static string alreadyOurUserCheack = string.Empty;

    /// <summary>
    /// Any request other than location is treated as the write-storage step, so it moves on to
    /// location and resumes PhoenixAPI. When location itself is allowed, the HUD is hidden only if
    /// the marketing package app is absent.
    /// </summary>
    void OnAllow()
    {
        IsPermissionOpen = false;
        if (currentPermission != AndroidPermission.ACCESS_FINE_LOCATION)
        {
            RequestPermission(AndroidPermission.ACCESS_FINE_LOCATION);
            HudScript.Instance.HudActivated();
            PhoenixAPI.Instance.PermissionDone();
        }
        else
        {
            if (!MarketingScript.checkPackageAppIsPresent())
                HudScript.Instance.HudDeactivated();
        }
    }
    /// <summary>
    /// A denied write-storage request passes BtnCondition.Permission to MobileNativeRequest.
    /// OnDenyAndNeverAskAgain handles both cases the same way.
    /// </summary>
    void OnDeny()
    {
        if (currentPermission != AndroidPermission.ACCESS_FINE_LOCATION)
        {
            MobileNativeRequest.NativeRequest(BtnCondition.Permission);
        }
        else
        {
            if (!MarketingScript.checkPackageAppIsPresent())
                HudScript.Instance.HudDeactivated();
        }
    }
    void OnDenyAndNeverAskAgain()
    {
        if (currentPermission != AndroidPermission.ACCESS_FINE_LOCATION)
        {
            MobileNativeRequest.NativeRequest(BtnCondition.Permission);
        }
        else
        {
            if (!MarketingScript.checkPackageAppIsPresent())
                HudScript.Instance.HudDeactivated();
        }
    }

    /// <summary>
    /// Location is always requested. Any other permission returns false without a request when the
    /// marketing package app is absent, and returns true without a request when it is already
    /// granted. currentPermission is set just before the request, so the callbacks know which one
    /// answered.
    /// </summary>
    public bool RequestPermission(AndroidPermission permission)
    {
        if (permission != AndroidPermission.ACCESS_FINE_LOCATION)
        {
            if (!MarketingScript.checkPackageAppIsPresent())
                return false;

            if (IsPermitted(permission))
            {
                return true;
            }
        }
        currentPermission = permission;
        UniAndroidPermission.RequestPermission(permission, OnAllow, OnDeny, OnDenyAndNeverAskAgain);
        return true;
    }

    /// <summary>
    /// Only the first call queries the system; later calls return the cached answer, so a grant
    /// made after that first check does not change the result.
    /// </summary>
    public bool CheckOurMarketingUser()
    {
        if (alreadyOurUserCheack == string.Empty)
        {
            if (UniAndroidPermission.IsPermitted(AndroidPermission.WRITE_EXTERNAL_STORAGE))
            {
                alreadyOurUserCheack = true.ToString();
                return true;
            }
            else
            {
                alreadyOurUserCheack = false.ToString();
                return false;
            }
        }
        else
        {
            return Convert.ToBoolean(alreadyOurUserCheack);
        }
    }

    /// <summary>
    /// On resume, with the marketing package app present and the settings page opened earlier,
    /// missing write storage passes BtnCondition.Permission to MobileNativeRequest again and leaves
    /// the flag set, so the next resume checks again. If it is granted, the flow continues as in
    /// OnAllow and the flag is cleared.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (!pause && MarketingScript.checkPackageAppIsPresent())
        {
            if (!UniAndroidPermission.IsPermitted(AndroidPermission.WRITE_EXTERNAL_STORAGE) && IsPermissionOpen)
            {
                MobileNativeRequest.NativeRequest(BtnCondition.Permission);
            }
            else if (IsPermissionOpen)
            {
                RequestPermission(AndroidPermission.ACCESS_FINE_LOCATION);
                HudScript.Instance.HudActivated();
                PhoenixAPI.Instance.PermissionDone();
                IsPermissionOpen = false;
            }
        }
    }

    /// <summary>
    /// Does nothing if write storage is already granted. Otherwise it builds an
    /// APPLICATION_DETAILS_SETTINGS intent for this app's package URI and starts it from the
    /// current Unity activity.
    /// </summary>
    public void AndroidPermissionPage()
    {
        if (!UniAndroidPermission.IsPermitted(AndroidPermission.WRITE_EXTERNAL_STORAGE))
        {
            IsPermissionOpen = true;
            try
            {
                using (AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        using (AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri"))
                        {
                            using (AndroidJavaObject uriObj = uriClass.CallStatic<AndroidJavaObject>("fromParts", "package", Application.identifier, null))

                            {
                                using (AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent", "android.settings.APPLICATION_DETAILS_SETTINGS", uriObj))
                                {
                                    intentObject.Call<AndroidJavaObject>("addCategory", "android.intent.category.DEFAULT");
                                    // 0x10000000 is Intent.FLAG_ACTIVITY_NEW_TASK.
                                    intentObject.Call<AndroidJavaObject>("setFlags", 0x10000000);
                                    currentActivity.Call("startActivity", intentObject);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Clearing the flag when the launch fails keeps OnApplicationPause from acting on
                // a settings page that never opened.
                IsPermissionOpen = false;
                Debug.LogException(ex);
            }
        }
    }
}
