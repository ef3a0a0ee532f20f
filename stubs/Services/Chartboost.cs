// Stand-in for the Chartboost interstitial-ad service, behind the game's MyChartBoostMgr. Ad services
// are not rebuilt: no interstitial is ever cached, so none is shown and none closes.
using System;

public static class ChartboostService
{
    /// <summary>Raised when a shown interstitial is closed; never, as none is ever shown.</summary>
    public static event Action<string> InterstitialClosed;

    public static void Init() { }
    public static void CacheInterstitial(string location) { }
    public static void CacheMoreApps() { }
    public static bool HasInterstitial(string location) { return false; }

    /// <summary>Shows nothing: there is never an ad to show.</summary>
    public static void ShowInterstitial(string location)
    {
        if (HasInterstitial(location) && InterstitialClosed != null) InterstitialClosed(location);
    }
}
