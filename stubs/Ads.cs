// Stand-ins for the ad networks AdsHandler shows through: Unity Ads (Advertisement, and the
// package's UnityAdsCustom over it), Chartboost and AdMob. No network: an ad is always ready,
// and each show writes one log line naming the network and the kind of ad.
using UnityEngine.Advertisements;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool IsReady(string placementId) => true;
        public static void Show(string placementId) => Debug.Log("Ad shown: Unity Ads " + placementId);
    }
}

namespace CustomAdsPackage
{
    public static class UnityAdsCustom
    {
        public static bool isAdAvailable() => Advertisement.IsReady("video");
        public static void showVideoAd() => Advertisement.Show("video");
        public static void showUnityRewardedVideoAd() => Advertisement.Show("rewardedVideo");
        public static void showRewardedAndSimpleVideoAd() => Advertisement.Show("rewardedAndSimpleVideo");
    }

    public class ChartboostAds
    {
        public static ChartboostAds Instance = new ChartboostAds();

        public bool hasChartboostInsterstitial() => true;
        public void showChartboostInsterstitial() => UnityEngine.Debug.Log("Ad shown: Chartboost interstitial");
    }

    public static class AdmobAds
    {
        public static void ShowInsterstitial() => UnityEngine.Debug.Log("Ad shown: AdMob interstitial");
    }
}
