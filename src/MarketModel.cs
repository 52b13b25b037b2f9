/*
 * Keeps the marketing configuration as a JSON document of app entries, stored under one database
 * key, with a built-in default as fallback. The "download" entry's bundle id and folder name are
 * copied from it into static fields for other code to read. SetData and SetMarketBundleId both
 * save the JSON they read back to the database before parsing it, so the default is stored on
 * first use. alreadyCheckpackage caches an installed-app check made elsewhere. The remaining
 * static flags are shared state.
 */
using UnityEngine;

public class MarketModel : MonoBehaviour
{
    private static string Local_Click_BundleId = string.Empty;
    private static string Local_Click_FolderName = "";
    private static string Local_Click_API = "";

    private static string Local_Click_InterCnt = "";

    private static string Local_Click_ImprSec = "";

    private static string Local_Click_SkuName = "";

    private static string Local_Click_ComImpMsg = "";

    private static string Local_Click_SucImpMsg = "";

    private static string Local_Click_InterInterval = "";

    private static string Local_Download_BundleId = "";

    private static string Local_Download_FolderName = "";

    internal static string Download_BundleId = "";

    internal static string Download_FolderName = "";

    internal static string alreadyCheckpackage = string.Empty;

    internal static bool IsTaskErrorCorrection = false;

    /// <summary>
    /// Static field initializers run in textual order, so every Local_ field above is already
    /// assigned when this string is concatenated. The result is a two-entry Apps array, one "click"
    /// entry and one "download" entry, matching RootMarketObject.
    /// </summary>
    static string DefaultString = @"{""Apps"":[{""BundleId"":"+'"'+Local_Click_BundleId + '"' + @",""Type"":""click"",""FolderName"":"+'"'+Local_Click_FolderName + '"' + @",""API"":" + '"'+
        Local_Click_API + '"' + @",""InterCnt"":" + '"' + Local_Click_InterCnt + '"' + @",""ImprSec"":" + '"' + Local_Click_ImprSec + '"' + @",""SkuName"": " +
        '"' + Local_Click_SkuName + '"' + @",""ComImpMsg"": "+'"' + Local_Click_ComImpMsg + '"' + @",""SucImpMsg"": " + '"' +
        Local_Click_SucImpMsg + '"' + @",""InterInterval"":" + '"' + Local_Click_InterInterval + '"' + @"},
{""BundleId"":" + '"' + Local_Download_BundleId + '"' + @",""Type"":""download"",""FolderName"": " + '"' + Local_Download_FolderName + '"' + @"}]}";

    /// <summary>
    /// The empty delegate keeps the event non-null, so it can be raised without a null check.
    /// </summary>
    public static event System.Action<bool> MarketModel_DataUpdated = delegate { }; 

    public static void SetData()
    {
        string modelData = DatabaseScript.GetDataWithoutKey(DatabaseKeys.NEW_MARKETING_JSON, string.Empty);
        if (modelData == string.Empty)
        {
            modelData = DefaultString;
        }
        DatabaseScript.SetDataWithoutKey(DatabaseKeys.NEW_MARKETING_JSON, modelData, true);

        RootMarketObject rootMarket = JsonUtility.FromJson<RootMarketObject>(modelData);
        // When several entries have Type "download", each one overwrites the fields, so the last
        // one wins.
        for (int i = 0; i < rootMarket.Apps.Length; i++)
        {
            if (rootMarket.Apps[i].Type == "download")
            {
                Download_BundleId = rootMarket.Apps[i].BundleId;
                Download_FolderName = rootMarket.Apps[i].FolderName;
            }
        }
        
    }

    /// <summary>
    /// Same read, fallback and save as SetData, but only Download_BundleId is refreshed;
    /// Download_FolderName keeps its previous value.
    /// </summary>
    public static void SetMarketBundleId()
    {
        string modelData = DatabaseScript.GetDataWithoutKey(DatabaseKeys.NEW_MARKETING_JSON, string.Empty);
        if (modelData == string.Empty)
        {
            modelData = DefaultString;
        }
        DatabaseScript.SetDataWithoutKey(DatabaseKeys.NEW_MARKETING_JSON, modelData, true);

        RootMarketObject rootMarket = JsonUtility.FromJson<RootMarketObject>(modelData);
        for (int i = 0; i < rootMarket.Apps.Length; i++)
        {
            if (rootMarket.Apps[i].Type == "download")
            {
                Download_BundleId = rootMarket.Apps[i].BundleId;
            }
        }

    }

     /// <summary>
     /// Field names must match the JSON keys exactly, since JsonUtility maps them by name.
     /// </summary>
     [System.Serializable]
   public struct RootMarketObject
    {
        public App[] Apps;

      [System.Serializable]
       public struct App
       {
           public string BundleId;

           public string Type;

           public string FolderName;

           public string API;

           public string InterCnt;

           public string ImprSec;

           public string SkuName;

           public string ComImpMsg;

           public string SucImpMsg;

           public string InterInterval;
       }
    }

    internal static bool IsImpression=false;

    internal static bool TodayTaskAvailable = false;

}
