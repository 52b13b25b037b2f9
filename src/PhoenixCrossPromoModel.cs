/*
 * Fills data with the running platform's bundle id and link, read through
 * phoenixUtils.PlatformData from the PhoenixCrossPromo settings, with DefaultString as the
 * default.
 */
using System;
using UnityEngine;

/// <summary>
/// The promoted game of the cross-promotion settings.
/// </summary>
public class PhoenixCrossPromoModel : MonoBehaviour
{
    internal static Data data;

    static string DefaultString = "{\"Android\":{\"BundleId\":\"\",\"Link\":\"\"},\"iOS\":{\"BundleId\":\"\",\"Link\":\"\"}}";

    public static void SetData()
    {
        data = phoenixUtils.PlatformData<Data>("PhoenixCrossPromo", DefaultString);
    }

    [Serializable]
    public struct Data
    {
        public string BundleId;
        public string Link;
    }
}
