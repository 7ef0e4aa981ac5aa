using System;
using Ads;

/// <summary>
/// Shows interstitials; ActionOnCPClick runs once when the interstitial closes.
/// </summary>
public class TapdaqListener {
    public static Action ActionOnCPClick;

    public static void ShowInterstitial() {
        AdNetwork.ShowInterstitial(OnInterstitialClosed);
    }

    static void OnInterstitialClosed() {
        Action action = ActionOnCPClick;
        ActionOnCPClick = null;
        if (action != null) {
            action();
        }
    }
}
