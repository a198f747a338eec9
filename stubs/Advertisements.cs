// Stand-in for the Unity Ads service: no ad network here; Show plays the ad to its end at once.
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
        public static bool isSupported { get { return true; } }
        public static bool isInitialized { get; internal set; }

        public static void Initialize(string gameId)
        {
            Debug.Log("[реклама] инициализация " + gameId);
            isInitialized = true;
        }

        /// <summary>
        /// Ready as soon as Initialize runs, for any placement; real Unity Ads waits until an ad
        /// has loaded.
        /// </summary>
        public static bool IsReady() { return isInitialized; }
        public static bool IsReady(string placementId) { return isInitialized; }

        public static void Show(ShowOptions options) { Show("video", options); }

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("[реклама] показ " + placementId);
            if (options != null && options.resultCallback != null)
                options.resultCallback(ShowResult.Finished);
        }
    }
}
