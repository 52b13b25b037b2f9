/*
 * Tests the launch path from the loading scene to the home screen: what the first run stores, when
 * remote settings are fetched and when stored ones are replayed, and the level catalogue built
 * into the home grid. Offline launches fill the models from built-in values; with Serve, the
 * fetched reply is stored and read by the models.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LaunchTests : GameTest
{
    [Fact]
    public void FirstLaunchOfflineStoresInstallAndFillsModelsFromDefaults()
    {
        Launch();

        Assert.Equal(DateTime.Now.ToString("yyyy MM dd"), DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KAppInstalledDate));
        Assert.NotEqual(string.Empty, DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KAppInstalledTime));
        Assert.Equal("1.0", DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KCurrentVersion));
        Assert.Equal(3, PhoenixStoreModel.VideoCoin);
        Assert.Equal(30, PhoenixAdsModel.InterIntervalSec);
        Assert.Equal(2, PhoenixOfferModel.Multiplycoin);
        Assert.True(HomeScript.Instance.HomePanel.activeSelf);
        Assert.False(Named("OfferButton").activeSelf);
    }

    [Fact]
    public void SecondLaunchTheSameDayReloadsFromStorageWithoutFetching()
    {
        Launch();
        // Settings written here after the first launch are what the same-day relaunch reads: it
        // shows 7 and leaves the saved reply empty, so nothing was fetched although the server is
        // up.
        DatabaseScript.SetDataWithoutKey("PhoenixStore", "{\"Android\":{\"Store\":\"\",\"VideoCoin\":\"7\"},\"iOS\":{}}", true);
        DatabaseScript.SetDataWithoutKey("GeoCountry", "{\"status\":\"success\",\"country\":\"United States\",\"countryCode\":\"US\",\"continent\":\"NA\"}", true);
        Close();
        Serve();

        Launch();

        Assert.Equal(7, PhoenixStoreModel.VideoCoin);
        Assert.Equal(string.Empty, DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KApiPreviousData));
    }

    [Fact]
    public void RemoteSettingsAreStoredAndReadByTheModels()
    {
        Serve();

        Launch();

        Assert.Equal(5, PhoenixStoreModel.VideoCoin);
        Assert.Equal("1.1", VersionModel.VersionCode);
        Assert.Equal(new[] { "US", "IN" }, PhoenixAdsModel.Google_Filter_Country);
        Assert.Equal("United States", CountryModel.countryDetail.country);
        Assert.True(Named("OfferButton").activeSelf);
        Assert.Contains("\"PhoenixStore\"", DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KApiPreviousData));
    }

    [Fact]
    public void AMalformedReplyReplaysTheLastGoodOne()
    {
        bool broken = false;
        // The reply is whole at launch and cut to its first 100 characters afterwards, so the
        // first fetch is the one kept as last good.
        Serve(body => broken ? body.Substring(0, 100) : body);
        Launch();
        DatabaseScript.SetDataWithoutKey("PhoenixStore", "{\"Android\":{\"VideoCoin\":\"9\"},\"iOS\":{}}", true);
        // Clearing the today marker lets ApiCall fetch again; the broken reply then makes it
        // replay the stored one, so VideoCoin returns to 5 over the 9 written just before.
        DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KAPICallToday, string.Empty, true);
        broken = true;

        PhoenixAPI.Instance.ApiCall();

        Assert.Equal(5, PhoenixStoreModel.VideoCoin);
    }

    [Fact]
    public void TheCatalogueMakesTheFavouriteTileAndOneTilePerType()
    {
        Launch();

        Assert.Equal(12, LevelModel.level.Count);
        Assert.True(LevelModel.level.Single(l => l.Type == LevelModel.LevelGameTypes.Animal && l.Index == 1).IsAds);
        var tiles = HomeScript.Instance.gridLayout.transform;
        var names = Enumerable.Range(0, tiles.childCount).Select(i => tiles.GetChild(i).name);
        // The grid holds the Favourite tile followed by one tile per level type in enum order, and
        // the sixth tile carries the Cute type's first picture.
        Assert.Equal(new[] { "Favourite" }.Concat(Enum.GetNames(typeof(LevelModel.LevelGameTypes))), names);
        Assert.Equal("Cute_0", tiles.GetChild(5).GetComponent<PhoenixItem>().itemName);

        // Loading the loading scene again keeps 12 levels, so the catalogue is not added a second
        // time.
        SceneManager.LoadScene(Scenes.Loading);
        Engine.Run(6);
        Assert.Equal(12, LevelModel.level.Count);
    }

    [Fact]
    public void TheStoredCatalogueWinsOverTheDefault()
    {
        // Only the last entry ends in the replaced text, so one level is marked new; the Tree
        // level reads as new only if the stored catalogue is used.
        DatabaseScript.SetDataWithoutKey(StringConstants.LevelDataKey, StringConstants.DefaultLevelData.Replace("\"IsNew\":\"false\"}]}", "\"IsNew\":\"true\"}]}"));

        Launch();

        Assert.True(LevelModel.level.Single(l => l.Type == LevelModel.LevelGameTypes.Tree).IsNew);
    }

    [Fact]
    public void CountryNamesAreLookedUpByCodeIgnoringCase()
    {
        CountryModel.SetData();

        Assert.Equal("United States", CountryModel.GetCountryNameByCountryCode("us"));
        Assert.Equal("India", CountryModel.GetCountryNameByCountryCode("IN"));
        Assert.Equal(string.Empty, CountryModel.GetCountryNameByCountryCode("zz"));
    }
}
