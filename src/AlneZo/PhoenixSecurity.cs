namespace AlneZo
{
    /// <summary>
    /// The readable name of the protected-text reader: text that carries its prefix is decoded with
    /// the key (its default key when the key is empty); any other text comes back unchanged.
    /// </summary>
    public static class PhoenixSecurity
    {
        public static string Decrypt(string text, string key)
        {
            return 噅.匘(text, key);
        }
    }
}
