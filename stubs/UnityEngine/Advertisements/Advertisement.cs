// Stand-in for the ad service: every ad is ready and plays to the end, printing
// "[ad] <placement, or interstitial>". Only tests change that, through the statics below.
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
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        /// <summary>Set only by tests: whether an ad is ready, and how it ends.</summary>
        public static bool TestReady = true;
        public static ShowResult TestResult = ShowResult.Finished;

        internal static void Reset()
        {
            TestReady = true;
            TestResult = ShowResult.Finished;
        }

        public static bool IsReady()
        {
            return TestReady;
        }

        public static bool IsReady(string placementId)
        {
            return TestReady;
        }

        public static void Show(string placementId, ShowOptions options)
        {
            Engine.Print("[ad] " + (string.IsNullOrEmpty(placementId) ? "interstitial" : placementId));
            if (options != null && options.resultCallback != null)
                options.resultCallback(TestResult);
        }
    }
}
