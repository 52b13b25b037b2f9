/*
 * Records on Android shared storage that this app ran while a promoted app is installed. CheckFile
 * first checks, through checkPackageAppIsPresent, that the package in
 * MarketModel.Download_BundleId is among the installed applications and that storage permission is
 * granted. It then reads or creates a JSON file named after that package inside
 * Download_FolderName and writes this app's identifier with the current time. NewDate and
 * GetImpressionCount lead straight to CheckFile. MarketModel must be loaded first, because both
 * the package check and the file path depend on its static fields.
 */
using UnityEngine;
using System.Linq;
using System;
using System.IO;
using UnityEngine.UI;
using System.Security.Cryptography;

public class MarketingScript : Singleton<MarketingScript>
{

    public static void NewDate()
    {
		GetImpressionCount ();
    }

    public static void GetImpressionCount()
    {
		CheckFile();
    }

    private void OnEnable()
    {
        MarketModel.MarketModel_DataUpdated += MarketModel_DataUpdated;
    }

    private void OnDisable()
    {
        MarketModel.MarketModel_DataUpdated -= MarketModel_DataUpdated;
    }
    /// <summary>
    /// Reloads MarketModel only when the event passes true; false is ignored.
    /// </summary>
    public void MarketModel_DataUpdated(bool obj)
    {
        if (obj)
        {
            MarketModel.SetData();
        }
    }

    /// <summary>
    /// The Android result is cached in MarketModel.alreadyCheckpackage as "true" or "false", so the
    /// installed list is scanned only on the first call. If Download_BundleId is still empty at
    /// that point, false is cached, and later calls return it until the field is reset to empty.
    /// </summary>
    public static bool checkPackageAppIsPresent()
    {

        if (Application.platform == RuntimePlatform.Android)
        {
            if (MarketModel.alreadyCheckpackage == string.Empty)
            {
                AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager");

                AndroidJavaObject appList = packageManager.Call<AndroidJavaObject>("getInstalledApplications", 0);


                int appCount = appList.Call<int>("size");
                for (int i = 0; i < appCount; i++)
                {
                    using AndroidJavaObject appInfo = appList.Call<AndroidJavaObject>("get", i);
                    string packageName = appInfo.Get<string>("packageName");
                    if (MarketModel.Download_BundleId != string.Empty && packageName.CompareTo(MarketModel.Download_BundleId) == 0)
                    {
                        MarketModel.alreadyCheckpackage = "true";
                        return true;
                    }
                }
            }
            else
            {
                return Convert.ToBoolean(MarketModel.alreadyCheckpackage);
            }
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            MarketModel.alreadyCheckpackage = "false";
            return false;
        }
        // Also reached on Android when no installed package matches, which caches false.
        MarketModel.alreadyCheckpackage = "false";
        return false;
    }

    internal static string GetDeviceID()
    {
        // Returns "unknown" in the editor, the Android device id from PhoenixAdsModel on Android,
        // and "unsupported" elsewhere.
        return Application.isEditor ? "unknown" : (Application.platform == RuntimePlatform.Android ? PhoenixAdsModel.GetDeviceID() : "unsupported");
    }
    public static void CheckFile()
    {
		if (Application.platform != RuntimePlatform.Android)
			return;

        // Both checks must pass: a missing package or a denied storage permission ends the call
        // before any file is touched.
        if (!Application.isEditor)
        {
            if (!checkPackageAppIsPresent())
                return;

            if (!Singleton<PhoenixAndroidPermission>.Instance.RequestPermission(AndroidPermission.WRITE_EXTERNAL_STORAGE))
                return;
        }

        string internalBundleID = string.Empty;
        if (MarketModel.Download_BundleId != string.Empty)
        {
            MarketDownloadRootObject installers = new MarketDownloadRootObject();
            // Fallback content: a single entry holding this app's identifier and the current local
            // time as "yyyy-MM-dd HH:mm:ss".
            string defaultData = "{\"Apps\":[{\"App\":" + '"' + Application.identifier + '"' + ",\"Date\":" + '"' + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + '"' + "}]}";

            // Dots become underscores in the file name; for example, bundle id "a.b.c" gives
            // "a_b_c.json" inside the folder.
            internalBundleID = MarketModel.Download_BundleId.Replace('.', '_');

            string storagePath = GetAndroidExternalStoragePath();
            if (storagePath == string.Empty)
                return;
            string folderPath = storagePath + "/" + MarketModel.Download_FolderName ;
            string filePath = storagePath + "/" + MarketModel.Download_FolderName + "/" + internalBundleID + ".json";
    
            if (Directory.Exists(folderPath))
            {
                if (File.Exists(filePath))
                {
                    string fileText = File.ReadAllText(filePath);
                    if (fileText != string.Empty)
                    {
                        installers = JsonUtility.FromJson<MarketDownloadRootObject>(fileText);
                        // Decides between updating this app's existing entry and appending a new
                        // one.
                        var names = installers.Apps.Where(a => a.App == Application.identifier).ToList();

                        if (names.Count > 0)
                        {
                            for (int i = 0; i < installers.Apps.Length; i++)
                            {
                                if (installers.Apps[i].App == Application.identifier)
                                {
                                    installers.Apps[i].Date = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                                }
                            }
                        }
                        else
                        {
                            // Grows the array by one: with 2 existing entries a 3-slot array is
                            // made, slots 0 and 1 get the old values and slot 2 gets this app.
                            MarketDownloadApp[] tempAppProp = new MarketDownloadApp[installers.Apps.Length];
                            Array.Copy(installers.Apps, tempAppProp, installers.Apps.Length);
                            installers.Apps = new MarketDownloadApp[installers.Apps.Length + 1];

                            for (int i = 0; i < tempAppProp.Length; i++)
                            {
                                installers.Apps[i].App = tempAppProp[i].App;
                                installers.Apps[i].Date = tempAppProp[i].Date;
                            }
                            installers.Apps[installers.Apps.Length - 1].App = Application.identifier;
                            installers.Apps[installers.Apps.Length - 1].Date = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        }
                    }
                    else
                    {
                        // An empty file is treated like a fresh one.
                        installers = JsonUtility.FromJson<MarketDownloadRootObject>(defaultData);
                    }
                }
                else
                {
                
                    File.WriteAllText(filePath, string.Empty);
                    installers = JsonUtility.FromJson<MarketDownloadRootObject>(defaultData);
                }
            }
            else
            {
                Directory.CreateDirectory(folderPath);

                installers = JsonUtility.FromJson<MarketDownloadRootObject>(defaultData);
                File.WriteAllText(filePath, JsonUtility.ToJson(installers));
            }

            // Every branch above reaches this write, so the file ends with the updated list.
            File.WriteAllText(filePath, JsonUtility.ToJson(installers));


           
        }
    }

    /// <summary>
    /// Returns the absolute path of Android's external storage directory, or an empty string if any
    /// exception is thrown, which makes CheckFile stop.
    /// </summary>
    public static string GetAndroidExternalStoragePath()
    { 
        string path=string.Empty;
        try
        {
            var jcEnvironment = new AndroidJavaClass("android.os.Environment");
            path = jcEnvironment.CallStatic<AndroidJavaObject>("getExternalStorageDirectory").Call<string>("getAbsolutePath");


            return path;
        }
        catch (Exception)
        {
            return string.Empty;
        }
    }

  }


/// <summary>
/// Shape of the shared JSON file: one App/Date pair per app that has recorded itself.
/// </summary>
[Serializable]
public class MarketDownloadRootObject
{
    public MarketDownloadApp[] Apps;
}

[Serializable]
public struct MarketDownloadApp
{
    public string App;
    public string Date;
}
