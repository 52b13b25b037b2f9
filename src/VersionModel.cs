using System;
using AlneZo;
using UnityEngine;

/// <summary>
/// The newest version in the store and whether updating to it is required.
/// </summary>
public class VersionModel : MonoBehaviour
{
    internal static string VersionCode = string.Empty;
    internal static bool isHardUpdate;

    static string DefaultString = "{\"Android\":{\"VersionCode\":\"1.0\",\"IsHardUpdate\":\"false\"},\"iOS\":{\"VersionCode\":\"1.0\",\"IsHardUpdate\":\"false\"}}";

    public static void SetData()
    {
        Data data = phoenixUtils.PlatformData<Data>("PhoenixVersion", DefaultString);
        VersionCode = data.VersionCode.String();
        isHardUpdate = data.IsHardUpdate.Bool();
    }

    [Serializable]
    public struct Data
    {
        public string VersionCode;
        public string IsHardUpdate;
    }
}
