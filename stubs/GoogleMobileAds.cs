// Stand-in for Google Mobile Ads, an ad service that cannot be reached here: an ad loads at once, and
// showing an interstitial prints that it was shown and uses it up until the next LoadAd.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder { public AdRequest Build() => new AdRequest(); }
    }

    public class AdSize { public static readonly AdSize Banner = new AdSize(); }

    public enum AdPosition { Bottom }

    public class RewardBasedVideoAd { }

    public class BannerView
    {
        public BannerView(string adUnitId, AdSize size, AdPosition position) { }
        public void LoadAd(AdRequest request) { }
        public void Show() { }
    }

    public class InterstitialAd
    {
        bool loaded;
        public InterstitialAd(string adUnitId) { }
        public void LoadAd(AdRequest request) => loaded = true;
        public bool IsLoaded() => loaded;
        public void Show()
        {
            loaded = false;
            Console.WriteLine("Interstitial shown");
        }
    }
}
