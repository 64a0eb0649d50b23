// Stand-in for the ad network the game shows ads from: no ads are fetched; it keeps the banner's
// state, and a rewarded video counts as watched to its end.
using System;

public static class AdNetwork
{
    public static bool bannerShown;

    public static void ShowBanner() { bannerShown = true; }
    public static void HideBanner() { bannerShown = false; }
    public static void ShowInterstitial() { }
    public static void ShowRewardedVideo(Action onRewarded)
    {
        onRewarded();
    }
}
