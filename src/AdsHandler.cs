/*
 * Routes game events (completion, failure, pause, return home, rewarded request) to static ad
 * helpers through one static instance set in Awake.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using CustomAdsPackage;


internal class AdsHandler : MonoBehaviour
{

    public static AdsHandler Instance;

    int videoAdCount;

    void Awake()
    {
        // Only the first handler to awake becomes Instance; later ones stay alive and just log an
        // error.
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Debug.LogError("Already Instance defined");
        }
    }

    void Start()
    {

    }
   
  public void showGameCompleteAd()
  {
    // The two checks are independent, so a completed game can show both an interstitial and a
    // video in one call.
    if(ChartboostAds.Instance.hasChartboostInsterstitial())
    {
        ChartboostAds.Instance.showChartboostInsterstitial();
    }

    if(UnityAdsCustom.isAdAvailable()){
        UnityAdsCustom.showRewardedAndSimpleVideoAd();
    }

  }

  public void showGameFailAd()
  {
  if(UnityAdsCustom.isAdAvailable()){
      UnityAdsCustom.showVideoAd();
  }
  }

  public void showGamePauseAd()
  {
      UnityAdsCustom.showVideoAd();
  }

    public void showBackToHomeAd()
    {
        AdmobAds.ShowInsterstitial();
     }

    public void showRewardedVideoAd()
    {
        UnityAdsCustom.showUnityRewardedVideoAd();
    }
}
