// Stand-in for the ad service (UnityEngine.Advertisements). It shows nothing and decides nothing: Show
// keeps the callback, and the host (Engine.FinishAd) hands it the viewer's outcome later.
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
        internal static ShowOptions showing;

        public static bool IsReady(string placementId) { return placementId == "rewardedVideo"; }

        public static void Show(string placementId, ShowOptions options) { showing = options; }
    }
}
