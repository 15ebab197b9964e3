// Stand-in for Unity Ads (UnityEngine.Advertisements). No ad network is reachable here: no ad is
// ever ready, and a rewarded ad answers ShowResult.Failed through its callback, unless a test's
// own call to NextRewardedResult says how the next one ends.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static bool isInitialized { get; private set; }
        // Test-only: how the next rewarded ad ends; only the tests can set it.
        internal static ShowResult? NextRewardedResult;

        public static void Initialize(string gameId) { isInitialized = true; }
        public static bool IsReady() { return false; }
        public static void Show() { }
        public static void Show(string placementId, ShowOptions options)
        {
            ShowResult result = NextRewardedResult ?? ShowResult.Failed;
            NextRewardedResult = null;
            options?.resultCallback?.Invoke(result);
        }
    }
}
