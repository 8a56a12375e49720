// Stand-in for Chartboost (ads): the ad network, which has nothing to show.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
    /// <summary>
    /// No ad is ever cached or shown: the has/is queries answer false, caching does nothing, and a
    /// rewarded video fails with NoAdFound. As the SDK's native messages do, the failure arrives on
    /// the next frame, through the SDK's own object "Chartboost".
    /// </summary>
    public class Chartboost : MonoBehaviour
    {
        public static event Action<CBLocation> didCloseRewardedVideo;
        public static event Action<CBLocation, int> didCompleteRewardedVideo;
        public static event Action<CBLocation, CBImpressionError> didFailToLoadRewardedVideo;

        public static bool hasMoreApps(CBLocation location) { return false; }

        public static void cacheMoreApps(CBLocation location) { }

        public static bool isAnyViewVisible() { return false; }

        public static bool isImpressionVisible() { return false; }

        static readonly List<CBLocation> failedVideos = new List<CBLocation>();
        static Chartboost instance;

        public static void showRewardedVideo(CBLocation location)
        {
            if (instance == null) instance = new GameObject("Chartboost").AddComponent<Chartboost>();
            failedVideos.Add(location);
        }

        void Update()
        {
            CBLocation[] failed = failedVideos.ToArray();
            failedVideos.Clear();
            foreach (CBLocation location in failed)
                if (didFailToLoadRewardedVideo != null) didFailToLoadRewardedVideo(location, CBImpressionError.NoAdFound);
        }
    }
}
