public static class KeyDatabase
{
    /// <summary>Seconds between two fetches of the remote settings.</summary>
    public const string KUserSessionTime = "3600";
}
