// Stands in for the outside ad SDK that AdHelper calls: an interstitial is shown and closed at once,
// and a rewarded video is watched to its end and reports "1" at once.
using System;
using UnityEngine;

namespace Services
{
    public static class AdService
    {
        public static void ShowInterstitial(string placement)
        {
            Debug.Log("[Ads] interstitial " + placement + " shown and closed");
        }

        public static void ShowRewardedVideo(string placement, Action<string> onResult)
        {
            Debug.Log("[Ads] rewarded video " + placement + " watched to the end");
            onResult("1");
        }
    }
}
