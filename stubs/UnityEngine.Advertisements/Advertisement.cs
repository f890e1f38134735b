// Stand-in for Unity Ads (an ad service, not rebuilt): ready once initialised; Show prints the
// placement and reports the video as watched to the options' callback.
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
        public static bool isInitialized { get; private set; }

        internal static void Reset() { isInitialized = false; }

        public static void Initialize(string gameId, bool testMode) { isInitialized = true; }

        public static bool IsReady(string placementId = null) { return isInitialized; }

        public static void Show(string placementId, ShowOptions showOptions = null)
        {
            Console.WriteLine("[Ads] " + placementId);
            if (showOptions != null && showOptions.resultCallback != null) showOptions.resultCallback(ShowResult.Finished);
        }
    }
}
