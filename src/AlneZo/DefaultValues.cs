using System.Globalization;

namespace AlneZo
{
    /// <summary>
    /// Reads settings kept as strings: each gives the parsed value, or the parsed default when the
    /// value is missing or does not parse.
    /// </summary>
    public static class DefaultValues
    {
        public static int Int(this string value, string defaultValue = "0")
        {
            int result;
            return int.TryParse(value, out result) ? result : int.Parse(defaultValue);
        }

        public static bool Bool(this string value, string defaultValue = "false")
        {
            bool result;
            return bool.TryParse(value, out result) ? result : bool.Parse(defaultValue);
        }

        public static float Float(this string value, string defaultValue = "0")
        {
            float result;
            return float.TryParse(value, NumberStyles.Float, CultureInfo.CurrentCulture, out result) ? result : float.Parse(defaultValue, CultureInfo.CurrentCulture);
        }

        public static string String(this string value, string defaultValue = "")
        {
            return string.IsNullOrEmpty(value) ? defaultValue : value;
        }
    }
}
