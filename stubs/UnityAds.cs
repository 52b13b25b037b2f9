// Stand-in for the Unity Ads service (an ad service, not rebuilt here). Each call prints one line;
// a placement is ready once Initialize has been given a game id, and a shown video finishes.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        static string initializedGameId = string.Empty;

        public static void Initialize(string gameId, bool testMode)
        {
            initializedGameId = gameId ?? string.Empty;
            Console.WriteLine("[UnityAds] Initialize(" + gameId + ", testMode: " + testMode + ")");
        }

        public static bool IsReady(string placementId)
        {
            bool ready = initializedGameId != string.Empty && !string.IsNullOrEmpty(placementId);
            Console.WriteLine("[UnityAds] IsReady(" + placementId + ") " + ready);
            return ready;
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            var result = initializedGameId != string.Empty ? ShowResult.Finished : ShowResult.Failed;
            Console.WriteLine("[UnityAds] Show(" + placementId + ") " + result);
            if (showOptions != null && showOptions.resultCallback != null) showOptions.resultCallback(result);
        }
    }
}
