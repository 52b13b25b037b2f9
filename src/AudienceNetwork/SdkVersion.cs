/*
 * Exposes a fixed build string through a read-only static property.
 */
namespace AudienceNetwork
{
    public class SdkVersion
    {
        public static string Build { get; } = "万";
    }
}
