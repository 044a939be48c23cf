// Stand-in for the AppLovin ad SDK (ad stand-in: preloading succeeds at once, showing only logs).
using UnityEngine;

public static class AppLovin
{
    private static bool preloaded;

    public static void InitializeSdk()
    {
        Debug.Log("AppLovin: SDK initialized");
    }

    public static void PreloadInterstitial()
    {
        preloaded = true;
    }

    public static bool HasPreloadedInterstitial()
    {
        return preloaded;
    }

    public static void ShowInterstitial()
    {
        preloaded = false;
        Debug.Log("AppLovin: showing interstitial");
    }
}
