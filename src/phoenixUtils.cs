using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class phoenixUtils
{
    /// <summary>
    /// A comma-joined string to a list, each entry converted to T; an empty string gives an empty
    /// list.
    /// </summary>
    public static List<T> BuildListFromString<T>(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            return new List<T>();
        }
        return value.Split(',').Select(a => (T)Convert.ChangeType(a, typeof(T))).ToList();
    }

    public static string BuildStringFromList<T>(List<T> list)
    {
        return string.Join(",", list);
    }

    /// <summary>
    /// A model's settings: the stored JSON under its key wins over the default, the JSON used is
    /// written back, and the block of the running platform is returned (iOS for all but Android).
    /// </summary>
    internal static T PlatformData<T>(string key, string defaultJson)
    {
        string modelData = DatabaseScript.GetDataWithoutKey(key, string.Empty);
        if (modelData == string.Empty)
        {
            modelData = defaultJson;
        }
        DatabaseScript.SetDataWithoutKey(key, modelData, true);

        PlatformBlocks<T> data = JsonUtility.FromJson<PlatformBlocks<T>>(modelData);
        return Application.platform == RuntimePlatform.Android ? data.Android : data.iOS;
    }

    [Serializable]
    public struct PlatformBlocks<T>
    {
        public T Android;
        public T iOS;
    }
}
