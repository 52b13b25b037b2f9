// Stand-in for the Audience Network SDK's utility bridge (an ad service, not rebuilt here): the
// interface its AdUtilityBridge implements, and an Android bridge that keeps the base figures.
namespace AudienceNetwork.Utility
{
    internal interface IAdUtilityBridge
    {
        double width();

        double height();

        double convert(double deviceSize);

        void prepare();
    }

    internal class AdUtilityBridgeAndroid : AdUtilityBridge
    {
    }
}
