// Stand-in for the Chartboost SDK: interstitial caching and showing that only print what they are asked.
using System;

namespace ChartboostSDK
{
    public class CBLocation
    {
        readonly string name;
        CBLocation(string name) => this.name = name;
        public static readonly CBLocation Default = new CBLocation("Default");
        public override string ToString() => name;
    }

    public static class Chartboost
    {
        public static void cacheInterstitial(CBLocation location) => Console.WriteLine("Ad: Chartboost interstitial cached at " + location);
        public static void showInterstitial(CBLocation location) => Console.WriteLine("Ad: Chartboost interstitial shown at " + location);
    }
}
