// Stand-in for Chartboost (ads): the ad network, which has nothing to show.
using System;
using UnityEngine;

namespace ChartboostSDK
{
    /// <summary>
    /// No ad is ever cached or shown: the has/is queries answer false, caching does nothing, and a
    /// rewarded video fails at once with NoAdFound.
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

        public static void showRewardedVideo(CBLocation location)
        {
            if (didFailToLoadRewardedVideo != null) didFailToLoadRewardedVideo(location, CBImpressionError.NoAdFound);
        }
    }
}
