/// <summary>
/// Keys of the values the game stores about itself.
/// </summary>
public static class PhoenixDatabaseKey
{
    /// <summary>
    /// Each key's text equals its constant's name, so a stored value is found under that same name;
    /// no two keys here share a text, and a new key must not reuse an existing text, or the two
    /// would read and write one stored value.
    /// </summary>
    public static class DatabaseKey
    {
        public const string KAPICallToday = "KAPICallToday";
        public const string KApiPreviousData = "KApiPreviousData";
        public const string KAppInstalledDate = "KAppInstalledDate";
        public const string KAppInstalledTime = "KAppInstalledTime";
        public const string KAppUpdatedTime = "KAppUpdatedTime";
        public const string KCurrentVersion = "KCurrentVersion";
        public const string KMApiLastTime = "KMApiLastTime";
        public const string KIsFirstPurchaseDone = "KIsFirstPurchaseDone";
        public const string KRateUsVersion = "KRateUsVersion";
        public const string KHardPopUpVersion = "KHardPopUpVersion";
        public const string KIsAdsShow = "KIsAdsShow";
        public const string KLocalNotiAndroidId = "KLocalNotiAndroidId";
        public const string KLocalNotiAndroidWeekId = "KLocalNotiAndroidWeekId";
        public const string KIsTutorial = "KIsTutorial";
    }
}
