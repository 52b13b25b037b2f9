/*
 * Forwards width, height, size conversion and preparation to the AdUtilityBridge singleton, which
 * is the Android bridge on Android and fixed values elsewhere.
 */
using UnityEngine;

namespace AudienceNetwork.Utility
{
    /// <summary>
    /// Utility API
    /// </summary>
    public class AdUtility
    {
        internal static double width()
        {
            return AdUtilityBridge.Instance.width();
        }

        internal static double height()
        {
            return AdUtilityBridge.Instance.height();
        }

        /// <summary>
        /// Off Android this returns 2 for any deviceSize.
        /// </summary>
        internal static double convert(double deviceSize)
        {
            return AdUtilityBridge.Instance.convert(deviceSize);
        }

        internal static void prepare()
        {
            AdUtilityBridge.Instance.prepare();
        }
    }
}
