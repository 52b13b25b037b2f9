using UnityEngine;

namespace AudienceNetwork.Utility
{
    internal class AdUtilityBridge : IAdUtilityBridge
    {

        /// <summary>
        /// Gets the AdUtilityBridge singleton instance.
        /// </summary>
        /// <value>The AdUtilityBridge instance.</value>
        public static readonly IAdUtilityBridge Instance = createInstance();

        internal AdUtilityBridge()
        {
        }

        private static IAdUtilityBridge createInstance()
        {
            // Only Android gets the Android bridge; every other platform gets this base class with
            // fixed values.
            if (Application.platform == RuntimePlatform.Android)
            {
                return new AdUtilityBridgeAndroid();
            }
            return new AdUtilityBridge();
        }

        public virtual double deviceWidth()
        {
            return 2208;
        }

        public virtual double deviceHeight()
        {
            return 1242;
        }

        /// <summary>
        /// Editor values are the device size halved to match convert's factor 2: 2208 / 2 = 1104
        /// and 1242 / 2 = 621.
        /// </summary>
        public virtual double width()
        {
            return 1104;
        }

        public virtual double height()
        {
            return 621;
        }

        public virtual double convert(double deviceSize)
        {
            return 2;
        }

        public virtual void prepare()
        {
        }
    }
}
