/*
 * Resolves a country and continent for the player. SetData decrypts the bundled country list, then
 * GetGeoDetail gets a country code from a cached reply or from the geojs.io service. It maps that
 * code through the list into static fields, so SetData must run first for the mapping to happen.
 */
using System;
using PhoenixLibrary;
using System.Linq;
using AlneZo;
using UnityEngine;

public class CountryModel
{
    internal static GeoJson countryDetail;
    internal static RootCountryObject rootCountry;

    internal static void SetData()
    {
        var sourceAsset = Resources.Load("CountryCode") as TextAsset;
        var jsonFile = PhoenixSecurity.Decrypt(sourceAsset.text, PhoenixSecurityKeys.locationKey);

        // JsonUtility cannot parse a bare top-level list, so the decrypted text is wrapped as the
        // Data field of RootCountryObject.
        jsonFile = "{\"Data\":" + jsonFile + "}";
        rootCountry = JsonUtility.FromJson<RootCountryObject>(jsonFile);
        GetGeoDetail();
    }

    public static void GetGeoDetail()
    {
        // The cache read or fetch runs only while the as field is still null; otherwise the reply
        // already held is reused.
        if (countryDetail.@as == null)
        {
            var data = DatabaseScript.GetDataWithoutKey("GeoCountry", string.Empty);
            if (data != string.Empty)
            {
                countryDetail = JsonUtility.FromJson<GeoJson>(data);
            }
            else
            {
                if (Application.internetReachability != NetworkReachability.NotReachable)
                {
                    var json = Singleton<HttpScript>.Instance.Get("https://get.geojs.io/v1/ip/country.json");
                    countryDetail = JsonUtility.FromJson<GeoJson>(json);
                    // The raw reply is saved under GeoCountry so later lookups read it back
                    // instead of fetching again.
                    DatabaseScript.SetDataWithoutKey("GeoCountry", json, true);
                }
                else
                {
                    countryDetail.continent = string.Empty;
                    countryDetail.country = string.Empty;
                }
            }
        }

        // Continent and country are recomputed from the bundled list on every call. For example, a
        // countryCode of "in" matches iso_2 "IN" and copies that entry's continent and name_en; no
        // match, or no code, leaves both empty.
        if (rootCountry.Data != null)
        {
            if (countryDetail.countryCode != null)
            {
                var countryData = rootCountry.Data.Where(a => a.iso_2.ToUpper() == countryDetail.countryCode.ToUpper()).ToList();
                if (countryData.Count > 0)
                {
                    countryDetail.continent = countryData.First().continent;
                    countryDetail.country = countryData.First().name_en;
                }
                else
                {
                    countryDetail.continent = string.Empty;
                    countryDetail.country = string.Empty;
                }
            }
            else
            {
                countryDetail.continent = string.Empty;
                countryDetail.country = string.Empty;
            }
        }
    }

    /// <summary>
    /// Case-insensitive lookup of name_en by iso_2 that takes the first match or returns an empty
    /// string; it needs SetData to have filled rootCountry.Data.
    /// </summary>
    internal static string GetCountryNameByCountryCode(string countryCode)
    {
        var countryName = string.Empty;
        var countryData = rootCountry.Data.Where(a => a.iso_2.ToUpper() == countryCode.ToUpper()).ToList();
        if (countryData.Count > 0)
        {
            countryName = countryData.First().name_en;
        }
        else
        {
            countryName = string.Empty;
        }

        return countryName;
    }
}
