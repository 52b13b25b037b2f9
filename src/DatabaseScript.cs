using UnityEngine;

/// <summary>
/// The game's saved values, by key, over PlayerPrefs. With isSave the value is written to storage at
/// once; otherwise it is kept until the next save.
/// </summary>
public static class DatabaseScript
{
    public static string GetData(string key, string defaultValue = "")
    {
        return GetDataWithoutKey(key, defaultValue);
    }

    public static void SetData(string key, string value, bool isSave)
    {
        SetDataWithoutKey(key, value, isSave);
    }

    public static string GetDataWithoutKey(string key, string defaultValue)
    {
        return PlayerPrefs.GetString(key, defaultValue);
    }

    public static void SetDataWithoutKey(string key, string value, bool isSave = false)
    {
        PlayerPrefs.SetString(key, value);
        if (isSave)
        {
            PlayerPrefs.Save();
        }
    }

    public static bool HasKey(string key)
    {
        return PlayerPrefs.HasKey(key);
    }
}
