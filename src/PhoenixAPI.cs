/*
 * Runs the startup data flow: Start checks for a marketing package app and the Android permissions
 * it needs, and then ApiCall decides whether to fetch remote settings now or reuse what was
 * stored. A fetch goes through ApiCallSaveInDB, which writes every returned keyword/value pair
 * through DatabaseScript and then calls DataUpdate; every other path in ApiCall calls DataUpdate
 * directly. DataUpdate has each model reload its values and then raises PhoenixAPIModel's
 * DataUpdated event with true. ApiCall also records install, version and update times, and ends by
 * handing off to notifications, the version checker, the HUD and interstitial ads.
 */
using AlneZo;
using System;
using System.Collections;
using UnityEngine;

public class PhoenixAPI : Singleton<PhoenixAPI>
{
    /// <summary>
    /// SetDataUpdate comes last, so handlers of DataUpdated run only after every model listed here
    /// has reloaded its stored values.
    /// </summary>
    void DataUpdate()
    {
        PhoenixLogger.SetData();
        PhoenixSecurityModel.SetData();
        MarketModel.SetData();
        PhoenixAdsModel.SetData();
        PhoenixGameInfoModel.SetData();
        PhoenixNotificationModel.SetData();
        PhoenixRatingModel.SetData();
        PhoenixStoreModel.SetData();
        PhoenixIAPModel.SetData();
        PhoenixRemoveAdsPopModel.SetData();
        PhoenixOfferModel.SetData();
        GameManagerModel.SetData();
        VersionModel.SetData();
        PhoenixAPIModel.SetDataUpdate(true);
    }

    /// <summary>
    /// When the marketing package app is present, ApiCall waits for write-storage permission. If it
    /// is already granted, ApiCall runs now; otherwise the callbacks in PhoenixAndroidPermission
    /// later call PermissionDone. Without that app, location is requested and ApiCall runs at once,
    /// without waiting for the answer.
    /// </summary>
    void Start()
    {
        MarketModel.SetMarketBundleId();
        if (MarketingScript.checkPackageAppIsPresent())
        {
            if (UniAndroidPermission.IsPermitted(AndroidPermission.WRITE_EXTERNAL_STORAGE))
            {
                ApiCall();
            }
            else
            {
                PhoenixAndroidPermission.Instance.RequestPermission(AndroidPermission.WRITE_EXTERNAL_STORAGE);
            }
        }
        else
        {
            PhoenixAndroidPermission.Instance.RequestPermission(AndroidPermission.ACCESS_FINE_LOCATION);
            ApiCall();
        }
    }

    /// <summary>
    /// Waits one second after a permission result before running ApiCall.
    /// </summary>
    IEnumerator SC_PermissionDone()
    {
        yield return new WaitForSeconds(1f);
        ApiCall();
    }
    /// <summary>
    /// Called by PhoenixAndroidPermission once write storage is granted; it runs through a
    /// coroutine, so the one-second wait does not block the caller.
    /// </summary>
    public void PermissionDone()
    {
        StartCoroutine(SC_PermissionDone());
    }

    /// <summary>
    /// An empty KAppInstalledDate marks the first run. Dates are stored as year, month and day
    /// separated by spaces, so comparing KAPICallToday with today's string allows at most one fetch
    /// per calendar day on this path; times are stored as DateTime ticks.
    /// </summary>
    public void ApiCall()
    {
        string lastSavedData = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KAppInstalledDate, string.Empty);
        if (lastSavedData == string.Empty)
        {
            //Called for very first time //App Installed date save for first time
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                //No internet connection
                DataUpdate();
            }
            else
            {
                ApiCallSaveInDB();
            }
            // On the first run these stamps are written whether or not a fetch happened, so a
            // later launch on the same day, even after an offline first launch, only reloads
            // stored data.
            DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KMApiLastTime, System.DateTime.Now.Ticks.ToString(), true);
            DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KAPICallToday, System.DateTime.Now.ToString("yyyy MM dd"), true);
            DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KAppInstalledDate, System.DateTime.Now.ToString("yyyy MM dd"), true);
            DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KAppInstalledTime, System.DateTime.Now.Ticks.ToString(), true);
        }
        else
        {
            // Repairs an install time that lies in the future before the daily check runs.
            InstallDateCorrection();
            lastSavedData = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KAPICallToday, string.Empty);
            if (lastSavedData == System.DateTime.Now.ToString("yyyy MM dd"))
            {
                //Already Called today
                DataUpdate();
            }
            else if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                //No internet connection
                DataUpdate();
            }
            else
            {
                ApiCallSaveInDB();
                // Recorded only on this path, so offline launches and repeat launches do not count
                // as the day's fetch.
                DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KAPICallToday, System.DateTime.Now.ToString("yyyy MM dd"), true);
            }
        }

        MarketingScript.NewDate();
        // Marks the session start as a tick string for the ads model.
        PhoenixAdsModel.GameStartTime = System.DateTime.Now.Ticks.ToString();

        //Check for app Update
        lastSavedData = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KCurrentVersion, string.Empty);
        // An empty stored version means it has never been recorded, so the current one is stored.
        // A stored version that differs means the app was updated, so KAppUpdatedTime is stamped
        // before the version is overwritten.
        if (lastSavedData == string.Empty)
        {
            DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KCurrentVersion, Application.version, true);
        }
        else
        {
            if (lastSavedData != Application.version)
            {
                DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KAppUpdatedTime, System.DateTime.Now.Ticks.ToString(), true);
            }
            DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KCurrentVersion, Application.version, true);
        }
        // Keeps the screen from dimming while the game runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        PhoenixNotification.Instance.SetWeeklyNotification(true);
        VersionUpdater.Instance.CheckUpdateAvailable();
        HudScript.Instance.HudDeactivated();

        // Stamps the interstitial timer before asking PhoenixAds for an interstitial.
        PhoenixAdsModel.InterstitialTimeTicks = System.DateTime.Now.Ticks.ToString();
        PhoenixAds.Instance.InterstitialAds(true);
    }

    /// <summary>
    /// Limits fetches by elapsed time instead of by day: KMApiLastTime holds the last fetch in
    /// ticks, and a new fetch runs only once at least KUserSessionTime seconds have passed. For
    /// example, if KUserSessionTime converts to 300 and the last fetch was 200 seconds ago, only
    /// DataUpdate runs and the stamp stays, so a fetch becomes possible 100 seconds later.
    /// </summary>
    public void MarketUserApiConfig()
    {
        string lastSavedData = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KMApiLastTime, string.Empty);
        if (lastSavedData == string.Empty)
        {
            ApiCallSaveInDB();
            DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KMApiLastTime, System.DateTime.Now.Ticks.ToString(), true);
        }
        else
        {
            System.DateTime oldDate = new System.DateTime(System.Convert.ToInt64(lastSavedData));
            if (System.DateTime.Now.Subtract(oldDate).TotalSeconds >= System.Convert.ToDouble(KeyDatabase.KUserSessionTime))
            {
                ApiCallSaveInDB();
                DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KMApiLastTime, System.DateTime.Now.Ticks.ToString(), true);
            }
            else
            {
                DataUpdate();
            }
        }
    }

    /// <summary>
    /// If the stored install time is later than now, as after the device clock was set back, it is
    /// replaced with a time seven days before now. An empty value is left alone.
    /// </summary>
    void InstallDateCorrection()
    {
        string lastSavedData = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KAppInstalledTime, string.Empty);
        if (lastSavedData != string.Empty)
        {
            if (System.Convert.ToInt64(lastSavedData) > System.DateTime.Now.Ticks)
            {
                DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KAppInstalledTime, System.DateTime.Now.AddDays(-7).Ticks.ToString(), true);
            }
        }
    }

    /// <summary>
    /// Fetches the main settings link and then the cross-promo link, writing each returned keyword
    /// as a key with its value. A response that is empty or has a false status writes nothing. Only
    /// the raw main response is kept under KApiPreviousData, so that SetUpdatedPreviousData can
    /// replay it. DataUpdate runs after the try/catch.
    /// </summary>
    void ApiCallSaveInDB()
    {
        string data = HttpScript.Instance.Get(PhoenixAPIModel.getLink());
        try
        {
            if (data != string.Empty)
            {
                PhoenixAPIModel.RootObjectAPIJsonResponse rootObjectAPIJsonResponse = JsonUtility.FromJson<PhoenixAPIModel.RootObjectAPIJsonResponse>(data);
                if (rootObjectAPIJsonResponse.status)
                {
                    foreach (var item in rootObjectAPIJsonResponse.data)
                    {
                        DatabaseScript.SetDataWithoutKey(item.keyword, item.value, true);
                    }
                    // Saved after its pairs are written, so this copy is always a response whose
                    // status was true.
                    DatabaseScript.SetDataWithoutKey(PhoenixDatabaseKey.DatabaseKey.KApiPreviousData, data, true);
                }
            }

            data = HttpScript.Instance.Get(PhoenixAPIModel.getCrossPromoLink());
            if (data != string.Empty)
            {
                PhoenixAPIModel.RootObjectAPIJsonResponse rootObjectAPIJsonResponse = JsonUtility.FromJson<PhoenixAPIModel.RootObjectAPIJsonResponse>(data);
                if (rootObjectAPIJsonResponse.status)
                {
                    foreach (var item in rootObjectAPIJsonResponse.data)
                    {
                        DatabaseScript.SetDataWithoutKey(item.keyword, item.value, true);
                    }
                }
            }
        }
        catch
        {
            // An exception anywhere in the try block, such as malformed JSON, leads here, and the
            // pairs from the last saved main response are written again.
            SetUpdatedPreviousData();
        }
        DataUpdate();
    }

    /// <summary>
    /// Replays the stored main response. Nothing is written if none was saved or its status is
    /// false.
    /// </summary>
    void SetUpdatedPreviousData()
    {
        string data = DatabaseScript.GetDataWithoutKey(PhoenixDatabaseKey.DatabaseKey.KApiPreviousData,string.Empty);
        if (data != string.Empty)
        {
            PhoenixAPIModel.RootObjectAPIJsonResponse rootObjectAPIJsonResponse = JsonUtility.FromJson<PhoenixAPIModel.RootObjectAPIJsonResponse>(data);
            if (rootObjectAPIJsonResponse.status)
            {
                foreach (var item in rootObjectAPIJsonResponse.data)
                {
                    DatabaseScript.SetDataWithoutKey(item.keyword, item.value, true);
                }
            }
        }
    }
}
