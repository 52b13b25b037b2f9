/*
 * Singleton of shared button handlers, each of which plays the click sound before acting. Facebook
 * picks between the app link and the page link by platform and an install check. MoreGames and
 * ActivateAdblock hand a popup condition to MobileNativeRequest, with ActivateAdblock choosing it
 * from the stored ads flag. ShareMessage sends the share text through an Android send intent, or
 * through MobileNativeShare on other platforms.
 */
using System;
using AlneZo;
using UnityEngine;

public class CommonScript : Singleton<CommonScript>
{
    public void Facebook()
    {
        Singleton<PhoenixSound>.Instance.ButtonClickSound();

        if (Application.platform == RuntimePlatform.Android)
        {
            // check for facebook app is installed or not
            if (CheckAndroidFacebookInstalled()) // installed
            {
                Application.OpenURL(PhoenixGameInfoModel.FbAppLink);
            }
            else // not installed
            {
                Application.OpenURL(PhoenixGameInfoModel.Facebook_Page_Link);
            }
        }
        else if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            Application.OpenURL(PhoenixGameInfoModel.Facebook_Page_Link);
        }
        else // ios
        {
            // check for facebook app is installed or not
            if (CheckiOSFacebookInstalled())
            {
                Application.OpenURL(PhoenixGameInfoModel.FbAppLink);
            }
            else
            {
                Application.OpenURL(PhoenixGameInfoModel.Facebook_Page_Link);
            }
        }
    }

    /// <summary>
    /// Asks the current activity's PackageManager for getChangedPackages with sequence number 0 and
    /// walks the result by size and get. It returns true at the first entry whose packageName
    /// compares equal to packageName, and false when none does or the count is zero. It calls into
    /// Java, so it is only reached on Android.
    /// </summary>
    bool CheckAndroidFacebookInstalled()
    {
        string packageName = "com";

        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject packageManager = activity.Call<AndroidJavaObject>("getPackageManager");
        AndroidJavaObject changedPackages = packageManager.Call<AndroidJavaObject>("getChangedPackages", 0);
        int packageCount = changedPackages.Call<int>("size");

        for (int i = 0; i < packageCount; i++)
        {
            AndroidJavaObject app = changedPackages.Call<AndroidJavaObject>("get", i);
            string name = app.Get<string>("packageName");
            if (name.CompareTo(packageName) == 0)
            {
                return true;
            }
        }

        return false;
    }

    public static bool CheckiOSFacebookInstalled()
    {
        return false;
    }

    public void MoreGames()
    {
        Singleton<PhoenixSound>.Instance.ButtonClickSound();
        MobileNativeRequest.NativeRequest(PhoenixPopupModel.BtnCondition.MoreGamesShow);
    }

    public void ActivateAdblock()
    {
        Singleton<PhoenixSound>.Instance.ButtonClickSound();

        // A missing key yields the empty default, which counts as not activated. The purchase stores
        // "false" (ads no longer shown); the check ignores case.
        var isAdsShow = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KIsAdsShow, string.Empty);
        if (isAdsShow.ToUpper() == "FALSE")
        {
            MobileNativeRequest.NativeRequest(PhoenixPopupModel.BtnCondition.AdblockAlreadyActivate);
        }
        else
        {
            // Reached for every stored value other than false, for example true.
            MobileNativeRequest.NativeRequest(PhoenixPopupModel.BtnCondition.AdblockActivate);
        }
    }

    public void ShareMessage()
    {
        Singleton<PhoenixSound>.Instance.ButtonClickSound();
        if (Application.platform == RuntimePlatform.Android)
        {
            // Each using disposes its Java reference at the end of the block. setAction, putExtra
            // and setType change intentObject itself and return it, so the wrappers they produce
            // are extra references to the same intent, and intentObject is the one that gets
            // started.
            using (var intentClass                  = new AndroidJavaClass("android.content.Intent"))
            using (AndroidJavaObject intentObject   = new AndroidJavaObject("android.content.Intent"))
            using (AndroidJavaObject actionIntent   = intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"))) // click action
            using (AndroidJavaObject message        = intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), PhoenixGameInfoModel.ShareMessage)) // text and value of it
            using (AndroidJavaObject mimeTypeIntent = intentObject.Call<AndroidJavaObject>("setType", "text/plain")) // set what kind of data you are going to send
            {
                AndroidJavaClass UnityActivity              = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject currentActivity           = UnityActivity.GetStatic<AndroidJavaObject>("currentActivity");
                currentActivity.Call("startActivity", intentObject);
            }
        }
        else
        {
            // Every non-Android platform, editors included, shares through MobileNativeShare with
            // an empty second argument.
            MobileNativeShare.ShareText(PhoenixGameInfoModel.ShareMessage, string.Empty);
        }
    }

    public enum SettingOpenBack
    {
        Home,
        Pause,
        GameOver,
        None
    }
}
