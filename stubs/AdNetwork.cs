// Stand-in for the ad network that TapdaqListener shows interstitials through: no ad service is reached here.
// It has no ad to show, so an interstitial closes at once.
using System;
using UnityEngine;

namespace Ads {
    public static class AdNetwork {
        public static void ShowInterstitial(Action onClosed) {
            Debug.Log("Ad network: no interstitial to show");
            onClosed();
        }
    }
}
