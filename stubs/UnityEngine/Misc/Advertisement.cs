// Stand-in for the Unity engine (UnityEngine.Advertisements): plain; always ready, Show reports Finished at once and shows nothing.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed = 0,
        Skipped = 1,
        Finished = 2
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
        public string gamerSid { get; set; }
    }

    public static class Advertisement
    {
        public static bool isSupported { get { return true; } }
        public static bool isInitialized { get; private set; } = true;
        public static bool isShowing { get { return false; } }
        public static bool testMode { get; set; }

        // How many ads were shown (host side).
        public static int showCount { get; private set; }

        public static void Initialize(string gameId) { isInitialized = true; }
        public static void Initialize(string gameId, bool testMode) { isInitialized = true; Advertisement.testMode = testMode; }

        public static bool IsReady() { return true; }
        public static bool IsReady(string placementId) { return true; }

        public static void Show() { Show(null, null); }
        public static void Show(string placementId) { Show(placementId, null); }
        public static void Show(ShowOptions showOptions) { Show(null, showOptions); }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            showCount++;
            if (showOptions != null && showOptions.resultCallback != null) showOptions.resultCallback(ShowResult.Finished);
        }

        // Called by EngineHost.Reset.
        internal static void ResetState() { showCount = 0; isInitialized = true; testMode = false; }
    }
}
