// Stand-in for the Unity Ads service (UnityEngine.Advertisements). No ad is fetched or shown: it
// prints which ad it would show and ends it with the result that the host or a test set.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        // How the next ad ends.
        public static ShowResult result = ShowResult.Finished;

        public static bool IsReady(string placementId) => true;

        public static void Show(string placementId) => Show(placementId, new ShowOptions());

        public static void Show(string placementId, ShowOptions options)
        {
            Console.WriteLine("Ad shown: " + placementId + ", " + result);
            options.resultCallback?.Invoke(result);
        }
    }
}
