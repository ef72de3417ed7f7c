// Stand-in for Google Mobile Ads (AdMob): banners and interstitials that only print what they are asked; no ad is fetched.
using System;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Top, Bottom }

    public class AdSize
    {
        readonly string name;
        AdSize(string name) => this.name = name;
        public static readonly AdSize SmartBanner = new AdSize("SmartBanner");
        public override string ToString() => name;
    }

    public class AdRequest
    {
        bool childDirected;

        public class Builder
        {
            readonly AdRequest request = new AdRequest();
            public Builder TagForChildDirectedTreatment(bool tag)
            {
                request.childDirected = tag;
                return this;
            }
            public AdRequest Build() => request;
        }

        public override string ToString() => childDirected ? "child-directed request" : "request";
    }

    public class BannerView
    {
        readonly string id;
        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            id = adUnitId;
            Console.WriteLine("Ad: banner " + id + " " + adSize + " at " + position);
        }
        public void LoadAd(AdRequest request) => Console.WriteLine("Ad: banner " + id + " load " + request);
        public void Show() => Console.WriteLine("Ad: banner " + id + " shown");
        public void Hide() => Console.WriteLine("Ad: banner " + id + " hidden");
    }

    public class InterstitialAd
    {
        readonly string id;
        public InterstitialAd(string adUnitId) => id = adUnitId;
        public void LoadAd(AdRequest request) => Console.WriteLine("Ad: interstitial " + id + " load " + request);
        /// <summary>
        /// This prints even if LoadAd never ran; the real interstitial shows only an ad that has
        /// loaded.
        /// </summary>
        public void Show() => Console.WriteLine("Ad: interstitial " + id + " shown");
    }
}
