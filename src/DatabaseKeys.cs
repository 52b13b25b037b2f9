/// <summary>
/// Stored data is found by this key, so its value must stay as it is.
/// </summary>
public static class DatabaseKeys
{
    public const string NEW_MARKETING_JSON = "NEW_MARKETING_JSON";
}
