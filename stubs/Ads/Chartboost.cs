// Stand-in for the Chartboost ad SDK (ad stand-in: caching succeeds at once and raises didCacheInterstitial, showing only logs).
using System;
using UnityEngine;

namespace ChartboostSDK
{
    public sealed class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation("Default");

        private readonly string name;

        private CBLocation(string name)
        {
            this.name = name;
        }

        public override string ToString()
        {
            return name;
        }
    }

    public static class Chartboost
    {
        public static event Action<CBLocation> didCacheInterstitial;

        public static void cacheInterstitial(CBLocation location)
        {
            Debug.Log("Chartboost: interstitial cached at " + location);
            // Handlers run inside this call, before it returns, whereas the real SDK raises the
            // event only after the download finishes.
            didCacheInterstitial?.Invoke(location);
        }

        public static void showInterstitial(CBLocation location)
        {
            Debug.Log("Chartboost: showing interstitial at " + location);
        }
    }
}
