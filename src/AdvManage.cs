/*
 * Loads and shows full-screen interstitial ads through the Google Mobile Ads API. Start registers
 * the instance in GameState and requests the first ad, and each later request replaces the shared
 * static interstitial.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdvManage : MonoBehaviour {

    private static  RewardBasedVideoAd rewardBasedVideo;
    private static InterstitialAd interstitial;


    private void Start()
    {
        GameState.AdManager = this;
        RequestInterstitial();
    }

    public void RequestNewInterstitial()
    {
        RequestInterstitial();
    }

    private void RequestBanner()
    {
        string adUnitId = "YOUR_BANNER_AD_UNIT_ID";
        BannerView bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);
        AdRequest request = new AdRequest.Builder().Build();
        bannerView.LoadAd(request);
        bannerView.Show();
    }

    private void RequestInterstitial()
    {

        string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
        interstitial = new InterstitialAd(adUnitId);
        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);
    }

    public static void showInterstitialAd()
    {
        // If no ad has loaded, nothing happens and AdsBack is not called, so the finished round is
        // not resumed.
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
            GameState.lmanager.AdsBack();
        }
    }
}
