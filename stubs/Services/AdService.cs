// Stands in for the outside ad SDK that AdHelper calls: an interstitial is shown and closed at once,
// and a rewarded video is watched to its end and reports "1", at once or after VideoSeconds of frames.
using System;
using UnityEngine;

namespace Services
{
    public static class AdService
    {
        /// <summary>How long a rewarded video plays; only test code sets it otherwise.</summary>
        public static float VideoSeconds = 0;

        public static void ShowInterstitial(string placement)
        {
            Debug.Log("[Ads] interstitial " + placement + " shown and closed");
        }

        public static void ShowRewardedVideo(string placement, Action<string> onResult)
        {
            Debug.Log("[Ads] rewarded video " + placement + " watched to the end");
            if (VideoSeconds > 0)
                Engine.After(VideoSeconds, () => onResult("1"));
            else
                onResult("1");
        }
    }
}
