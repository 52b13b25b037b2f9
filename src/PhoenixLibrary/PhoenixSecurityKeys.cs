namespace PhoenixLibrary
{
    /// <summary>
    /// The keys of the protected texts. This source does not hold them, so they are empty and the
    /// reader falls back to its default key.
    /// </summary>
    public static class PhoenixSecurityKeys
    {
        public const string toolKey = "";
        public const string locationKey = "";
    }
}
