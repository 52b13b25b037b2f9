/*
 * Tests the game's model classes and a few helpers one at a time, mostly by writing settings JSON
 * into storage with DatabaseScript and calling the model's SetData to read it, with
 * Application.platform switched to iPhone to reach the iOS block. Others cover the rating rules of
 * PhoenixNativeSystem, the GameManagerModel state event, the 噄 methods on meshes, certificate
 * checking in HttpScript and clamping by ReflectionUtils.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Moments;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

public class ModelTests : GameTest
{
    /// <summary>
    /// SetData runs first so the ads entry exists in storage to parse; the edited JSON is written
    /// back under the same key for the test's next SetData to read.
    /// </summary>
    static void StoreAdsSettings(Action<JObject> change)
    {
        PhoenixAdsModel.SetData();
        var json = JObject.Parse(DatabaseScript.GetDataWithoutKey(ColorData.AdsDataKey, string.Empty));
        change(json);
        DatabaseScript.SetDataWithoutKey(ColorData.AdsDataKey, json.ToString());
    }

    [Fact]
    public void AdsSettingsSplitCountriesAndReadThePlatformsBlock()
    {
        StoreAdsSettings(json =>
        {
            // "US, IN,," splits on commas with empty parts dropped and no trimming, giving US and
            // " IN".
            json["Android"]["CountryCode"]["Google"] = "US, IN,,";
            json["Android"]["InterIntervalSec"] = "11";
            json["iOS"]["InterIntervalSec"] = "22";
        });

        PhoenixAdsModel.SetData();
        Assert.Equal(new[] { "US", " IN" }, PhoenixAdsModel.Google_Filter_Country);
        Assert.Equal(11, PhoenixAdsModel.InterIntervalSec);

        // On iPhone the iOS block is read: its interval of 22 and an empty Google country list.
        Application.platform = RuntimePlatform.IPhonePlayer;
        PhoenixAdsModel.SetData();
        Assert.Empty(PhoenixAdsModel.Google_Filter_Country);
        Assert.Equal(22, PhoenixAdsModel.InterIntervalSec);
    }

    [Fact]
    public void TestAdsOnlyOnListedDevices()
    {
        // Only the other-platform id is listed, so test mode stays off on Android and comes on for
        // iPhone, where the Google banner id becomes the iOS test one.
        DatabaseScript.SetDataWithoutKey(ColorData.TestingDataKey, "{\"IsTest\":\"true\",\"Devices\":[{\"Id\":\"" + ColorData.DeviceIdOtherPlatform + "\"}],\"GoogleDevices\":[]}");

        PhoenixAdsModel.SetData();
        Assert.False(PhoenixAdsModel.IsTest);

        Application.platform = RuntimePlatform.IPhonePlayer;
        PhoenixAdsModel.SetData();
        Assert.True(PhoenixAdsModel.IsTest);
        Assert.Equal(ColorData.GoogleTestIosBannerId, AlneZo.PhoenixAds.Instance.CurrentAdsId(PhoenixAdsModel.AdsType.Banner, PhoenixAdsModel.AdNetwork.Google));
    }

    [Fact]
    public void StoreEntriesAreSummedForTheBunchesWithIds()
    {
        PhoenixIAPModel.iapList = new List<IAPDetails>
        {
            new IAPDetails { Type = PhoenixIAPModel.TypePurchase.Adblock, Android_ProductId = "adblock" },
            new IAPDetails { Type = PhoenixIAPModel.TypePurchase.Bunch1, Android_ProductId = string.Empty },
            new IAPDetails { Type = PhoenixIAPModel.TypePurchase.Bunch2, Android_ProductId = "coins" },
        };
        // Commas split the entries and plus signs add up: the first entry gives 100+50=150, which
        // lands on Bunch2, the only bunch with a product id; Adblock gets no total and the empty
        // id becomes null.
        PhoenixStoreModel.Store = "100+50,20";

        PhoenixIAPModel.SetData();

        Assert.Null(PhoenixIAPModel.iapList[0].TotalCoins);
        Assert.Equal("adblock", PhoenixIAPModel.iapList[0].ProductId);
        Assert.Null(PhoenixIAPModel.iapList[1].ProductId);
        Assert.Equal("150", PhoenixIAPModel.iapList[2].TotalCoins);
    }

    [Fact]
    public void AnOfferRunsUntilItsTimeAndCountsDownToIt()
    {
        var offer = new GameObject("Offer").AddComponent<OfferScript>();
        PhoenixOfferModel.SetData();
        Assert.False(offer.IsOffer());

        // The offer ends 5 hours 3 minutes from now, and its Multiplycoin is not a number, which
        // reads as 1.
        DatabaseScript.SetDataWithoutKey(GlobalConst.KServerOffer, "{\"Android\":{\"Multiplycoin\":\"x\",\"ValidOffer\":\"" + DateTime.Now.AddHours(5).AddMinutes(3).Ticks + "\",\"IsThisPlatformShow\":\"True\"},\"iOS\":{}}");
        PhoenixOfferModel.SetData();
        Assert.Equal(1, PhoenixOfferModel.Multiplycoin);
        Assert.True(offer.isCheckPopShow());
        // A few milliseconds pass before the countdown, so it reads 05H:02M: and some seconds
        // rather than 05H:03M.
        Assert.StartsWith("05H:02M:", offer.OfferEndTimer());

        // Two days four hours ahead is shown as 3 days: a part day counts as a whole one.
        PhoenixOfferModel.ValidOffer = DateTime.Now.AddDays(2).AddHours(4).Ticks.ToString();
        Assert.Equal("3 days", offer.OfferEndTimer());
    }

    [Fact]
    public void TheReminderIsOneOfTheMessagesAndABadTimeFallsBack()
    {
        DatabaseScript.SetDataWithoutKey(GlobalConst.KServerNotification, "{\"Android\":{\"ReminderMessage\":[\"a\",\"b\"],\"NotificationTime\":\"soon\"},\"iOS\":{\"ReminderMessage\":[]}}");

        PhoenixNotificationModel.SetData();

        Assert.Contains(PhoenixNotificationModel.ReminderMessage, new[] { "a", "b" });
        // "soon" is not a number, so the time falls back to 86400 seconds, one day.
        Assert.Equal(86400, PhoenixNotificationModel.NotificationTime);

        Application.platform = RuntimePlatform.IPhonePlayer;
        PhoenixNotificationModel.SetData();
        Assert.Contains(PhoenixNotificationModel.ReminderMessage, new[] { "a", "b" });
    }

    [Fact]
    public void DeviceLoggingNeedsTheDeviceListedUnlessFullLogging()
    {
        Application.platform = RuntimePlatform.IPhonePlayer;
        DatabaseScript.SetDataWithoutKey("RootTestingDeviceObject", "{\"IsDeviceLog\":\"true\",\"IsFullLog\":\"false\",\"Devices\":[{\"Id\":\"112233445566\"}]}");
        PhoenixLogger.SetData();
        PhoenixLogger.PhoenixLog("listed");

        DatabaseScript.SetDataWithoutKey("RootTestingDeviceObject", "{\"IsDeviceLog\":\"true\",\"IsFullLog\":\"false\",\"Devices\":[{\"Id\":\"other\"}]}");
        PhoenixLogger.SetData();
        PhoenixLogger.PhoenixLog("unlisted");

        DatabaseScript.SetDataWithoutKey("RootTestingDeviceObject", "{\"IsDeviceLog\":\"false\",\"IsFullLog\":\"true\",\"Devices\":[]}");
        PhoenixLogger.SetData();
        PhoenixLogger.PhoenixError("full");

        // The listed device's line comes out as a warning and the full log's as an error, both
        // prefixed with Phoenix; the unlisted device's line is absent. Carriage returns are
        // stripped so the check holds with either newline.
        Assert.Equal("Warning: Phoenix : listed\nError: Phoenix : full\n", Errors().Replace("\r", string.Empty));
    }

    [Fact]
    public void AStateChangeIsStoredBeforeListenersHearIt()
    {
        var heard = new List<GameManagerModel.GameState>();
        // The listener records GameManagerModel._gameState, not its argument, so the result proves
        // the field is set before the event fires: SetData raises Prepare and GameState raises
        // Paused.
        Action<GameManagerModel.GameState> listener = s => heard.Add(GameManagerModel._gameState);
        GameManagerModel.GameStateChanged += listener;
        GameManagerModel.SetData();
        GameManager.GameState(GameManagerModel.GameState.Paused);
        GameManagerModel.GameStateChanged -= listener;

        Assert.Equal(new[] { GameManagerModel.GameState.Prepare, GameManagerModel.GameState.Paused }, heard);
        Assert.False(Input.multiTouchEnabled);
    }

    [Fact]
    public void TheCompulsoryRatingIsDueAfterItsTimeUnlessRatedSkippedOrRecentlyUpdated()
    {
        var rating = new GameObject("Rating").AddComponent<PhoenixNativeSystem>();
        PhoenixRatingModel.CompulsorySec = 3600;
        DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KAppInstalledTime, DateTime.Now.AddHours(-2).Ticks.ToString(), true);
        // Installed two hours ago against a 3600-second threshold, so the rating is due.
        Assert.True(rating.IsRateAfterPlayGame());

        // An update 30 minutes ago is under the 3600 seconds, which holds the rating back.
        DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KAppUpdatedTime, DateTime.Now.AddMinutes(-30).Ticks.ToString(), true);
        Assert.False(rating.IsRateAfterPlayGame());

        DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KAppUpdatedTime, string.Empty, true);
        PhoenixRatingModel.isThisTimeSkipRating = true;
        Assert.False(rating.IsRateAfterPlayGame());

        PhoenixRatingModel.isThisTimeSkipRating = false;
        DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KRateUsVersion, Application.version, true);
        Assert.False(rating.IsRateAfterPlayGame());
    }

    [Fact]
    public void RatingAgainWaitsForADayAfterInstallAndStopsAfterAPurchase()
    {
        var rating = new GameObject("Rating").AddComponent<PhoenixNativeSystem>();
        DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KAppInstalledDate, DateTime.Now.ToString("yyyy MM dd"), true);
        // Installed today, it is due only with the argument true; after an install yesterday it is
        // due with false too.
        Assert.False(rating.IsRateUsAgain(false));
        Assert.True(rating.IsRateUsAgain(true));

        DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KAppInstalledDate, DateTime.Now.AddDays(-1).ToString("yyyy MM dd"), true);
        Assert.True(rating.IsRateUsAgain(false));

        // After the first purchase it is no longer due, even with true.
        PhoenixRemoveAdsPop.FirstPurchase();
        Assert.False(rating.IsRateUsAgain(true));
    }

    [Fact]
    public void MeshesSurviveTheRoundTrip()
    {
        var quad = new Mesh
        {
            vertices = new[] { new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(1, 1, 0), new Vector3(0, 1, 0) },
            triangles = new[] { 0, 1, 2, 0, 2, 3 }
        };

        byte[] data = 噄.刏(new[] { quad, quad });
        IList<Mesh> meshes = 噄.匆(data.Concat(new byte[] { 1, 2, 3 }).ToArray());

        Assert.Equal(160, data.Length);
        Assert.Equal(2, meshes.Count);
        Assert.Equal(quad.triangles, meshes[1].triangles);
        Assert.Equal(1f, meshes[1].vertices[2].y);

        // 70000 vertices are more than a 16-bit index can reach (65535 at most), hence the UInt32
        // format and the index 69999.
        var large = new Mesh { indexFormat = UnityEngine.Rendering.IndexFormat.UInt32, vertices = new Vector3[70000], triangles = new[] { 0, 1, 69999 } };
        Mesh reloaded = 噄.匆(噄.刏(new[] { large }))[0];
        Assert.Equal(70000, reloaded.vertexCount);
        Assert.Equal(large.triangles, reloaded.triangles);
    }

    [Fact]
    public void AnUntrustedCertificateIsRefused()
    {
        using var key = System.Security.Cryptography.RSA.Create(2048);
        var request = new System.Security.Cryptography.X509Certificates.CertificateRequest("CN=127.0.0.1", key, System.Security.Cryptography.HashAlgorithmName.SHA256, System.Security.Cryptography.RSASignaturePadding.Pkcs1);
        // The certificate is valid from a day ago to a day from now, so only the chain error
        // passed in speaks against it.
        using var certificate = request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddDays(1));
        using var chain = new System.Security.Cryptography.X509Certificates.X509Chain();
        chain.Build(certificate);

        Assert.False(new GameObject("Http").AddComponent<HttpScript>().MyRemoteCertificateValidationCallback(null, certificate, chain, System.Net.Security.SslPolicyErrors.RemoteCertificateChainErrors));
    }

    /// <summary>
    /// Fields for the clamp test: an int with a fractional Min, a float and an int under the same
    /// fractional Range, and one with no attribute.
    /// </summary>
    class Settings
    {
        [Min(2.7f)] internal int frames;
        [Range(0, 10.5f)] internal float quality;
        [Range(0, 10.5f)] internal int level;
        internal int plain;
    }

    [Fact]
    public void ConstrainedFieldsAreClampedToTheirAttributes()
    {
        var settings = new Settings();
        var utils = new ReflectionUtils<Settings>(settings);

        utils.ConstrainMin(s => s.frames, 1);
        utils.ConstrainRange(s => s.quality, 12f);
        utils.ConstrainRange(s => s.level, 12);

        // frames goes from 1 up to 2.7, stored in an int as 2; quality comes from 12 down to 10.5;
        // level from 12 to 10.5, stored as 10.
        Assert.Equal(2, settings.frames);
        Assert.Equal(10.5f, settings.quality);
        Assert.Equal(10, settings.level);
        // A field with no Min attribute throws NullReferenceException, and an expression that is
        // not a plain field access throws InvalidOperationException.
        Assert.Throws<NullReferenceException>(() => utils.ConstrainMin(s => s.plain, 1));
        Assert.Throws<InvalidOperationException>(() => utils.GetFieldName(s => s.frames + 1));
    }
}
