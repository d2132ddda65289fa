// A plain stand-in for the ad service, not the ad service: no placement is ready until the host
// marks it so, with the result its viewer will give.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static readonly Dictionary<string, ShowResult> ready = new Dictionary<string, ShowResult>();

        public static void MakeReady(string placementId, ShowResult result) => ready[placementId] = result;

        public static bool IsReady(string placementId) => ready.ContainsKey(placementId);

        // Uses the placement up; one that is not ready fails.
        public static void Show(string placementId, ShowOptions showOptions)
        {
            ready.Remove(placementId, out ShowResult result);
            showOptions.resultCallback(result);
        }
    }
}
