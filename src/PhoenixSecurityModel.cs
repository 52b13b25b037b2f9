using System;
using AlneZo;
using UnityEngine;

/// <summary>
/// Server flags that stop purchases from taking effect: isCheat for a device caught cheating,
/// isFull together with it to refuse the purchase outright.
/// </summary>
public class PhoenixSecurityModel : MonoBehaviour
{
    internal static bool isCheat;
    internal static bool isFull;

    static string DefaultString = "{\"Android\":{\"isCheat\":\"false\",\"isFull\":\"false\"},\"iOS\":{\"isCheat\":\"false\",\"isFull\":\"false\"}}";

    public static void SetData()
    {
        Data data = phoenixUtils.PlatformData<Data>("PhoenixSecurity", DefaultString);
        isCheat = data.isCheat.Bool();
        isFull = data.isFull.Bool();
    }

    [Serializable]
    public struct Data
    {
        public string isCheat;
        public string isFull;
    }
}
