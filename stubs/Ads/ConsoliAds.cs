// Stand-in for the ConsoliAds ads and analytics service: each call prints what the service would do;
// a rewarded video counts as watched to the end and raises ConsoliAds.onRewardedVideoAdCompletedEvent.
using System;
using UnityEngine;

public static class ConsoliAds
{
    public static event Action onRewardedVideoAdCompletedEvent;

    internal static void RewardedVideoCompleted()
    {
        if (onRewardedVideoAdCompletedEvent != null) onRewardedVideoAdCompletedEvent();
    }
}

public static class ConsoliGSSUtills
{
    public enum RewardType { Normal }

    public static void logScreen(string screen) { Engine.Output("[analytics] " + screen); }
    public static void showAd(int scene) { Engine.Output("[ads] interstitial ad shown (" + scene + ")"); }
    public static void showBanner() { Engine.Output("[ads] banner shown"); }
    public static void hideBanner() { Engine.Output("[ads] banner hidden"); }
    public static void SendEmail(string subject) { Engine.Output("[mail] feedback e-mail opened: " + subject); }
    public static void removeAds() { Engine.Output("[ads] ads removed"); }

    public static void showRewardedVideo()
    {
        Engine.Output("[ads] rewarded video shown and watched");
        ConsoliAds.RewardedVideoCompleted();
    }
}
