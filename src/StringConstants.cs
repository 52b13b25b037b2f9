/// <summary>
/// The level catalogue: its storage key, its defaults, and the built-in level JSON with one level of
/// each type and the ad-locked Animal 1.
/// </summary>
public static class StringConstants
{
    public const string LevelDataKey = "LevelData";
    /// <summary>
    /// Kept as text, in the same string form as the Index, IsAds and IsNew values of
    /// DefaultLevelData.
    /// </summary>
    public const string DefaultIndex = "0";
    public const string DefaultFlag = "false";
    /// <summary>
    /// Twelve entries over eleven types. Each type has only Index 0, except Animal, which also has
    /// Index 1. That Animal 1 entry is the only one with IsAds "true", and no entry has IsNew
    /// "true". Every value, numbers and flags included, is a JSON string.
    /// </summary>
    public const string DefaultLevelData = "{\"Level\":[" +
        "{\"Index\":\"0\",\"Type\":\"Animal\",\"IsAds\":\"false\",\"IsNew\":\"false\"}," +
        "{\"Index\":\"1\",\"Type\":\"Animal\",\"IsAds\":\"true\",\"IsNew\":\"false\"}," +
        "{\"Index\":\"0\",\"Type\":\"Cartoon\",\"IsAds\":\"false\",\"IsNew\":\"false\"}," +
        "{\"Index\":\"0\",\"Type\":\"Character\",\"IsAds\":\"false\",\"IsNew\":\"false\"}," +
        "{\"Index\":\"0\",\"Type\":\"Christmas\",\"IsAds\":\"false\",\"IsNew\":\"false\"}," +
        "{\"Index\":\"0\",\"Type\":\"Cute\",\"IsAds\":\"false\",\"IsNew\":\"false\"}," +
        "{\"Index\":\"0\",\"Type\":\"Fonts\",\"IsAds\":\"false\",\"IsNew\":\"false\"}," +
        "{\"Index\":\"0\",\"Type\":\"Fruit\",\"IsAds\":\"false\",\"IsNew\":\"false\"}," +
        "{\"Index\":\"0\",\"Type\":\"Halloween\",\"IsAds\":\"false\",\"IsNew\":\"false\"}," +
        "{\"Index\":\"0\",\"Type\":\"Other\",\"IsAds\":\"false\",\"IsNew\":\"false\"}," +
        "{\"Index\":\"0\",\"Type\":\"People\",\"IsAds\":\"false\",\"IsNew\":\"false\"}," +
        "{\"Index\":\"0\",\"Type\":\"Tree\",\"IsAds\":\"false\",\"IsNew\":\"false\"}]}";
}
