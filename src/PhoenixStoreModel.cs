using System;
using AlneZo;
using UnityEngine;

/// <summary>
/// The coins of each store bunch and the paint charges a watched video gives.
/// </summary>
public class PhoenixStoreModel : MonoBehaviour
{
    /// <summary>Comma-separated, one entry a bunch; "100+50" is a bunch of 100 with 50 extra.</summary>
    internal static string Store = string.Empty;
    internal static int VideoCoin = 3;

    static string DefaultString = "{\"Android\":{\"Store\":\"100,250+25,500+75,1000+200,2500+600,5000+1500,10000+4000\",\"VideoCoin\":\"3\"}," +
        "\"iOS\":{\"Store\":\"100,250+25,500+75,1000+200,2500+600,5000+1500,10000+4000\",\"VideoCoin\":\"3\"}}";

    public static void SetData()
    {
        Data data = phoenixUtils.PlatformData<Data>("PhoenixStore", DefaultString);
        Store = data.Store.String();
        VideoCoin = data.VideoCoin.Int(VideoCoin.ToString());
    }

    [Serializable]
    public struct Data
    {
        public string Store;
        public string VideoCoin;
    }
}
