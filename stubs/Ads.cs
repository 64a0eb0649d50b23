// Stand-in for the ad network the game shows ads from: no ads are fetched; it keeps the banner's
// state, counts what was shown, and a rewarded video counts as watched to its end.
using System;

public static class AdNetwork
{
    public static bool bannerShown;
    public static int interstitialsShown, rewardedVideosShown;

    public static void ShowBanner() { bannerShown = true; }
    public static void HideBanner() { bannerShown = false; }
    public static void ShowInterstitial() { interstitialsShown++; }
    public static void ShowRewardedVideo(Action onRewarded)
    {
        rewardedVideosShown++;
        onRewarded();
    }
}
