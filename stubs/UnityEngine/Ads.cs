// Stand-in for the ad services (Unity Ads and the AdMob/Heyzap AdsManager plug-in): nothing is
// fetched or shown; each call that shows an ad prints one line naming it.
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public class ShowOptions
    {
    }

    public static class Advertisement
    {
        internal static bool initialized;
        public static void Initialize(string gameId, bool testMode) => initialized = true;
        public static bool IsReady(string placementId) => initialized;
        public static void Show(string placementId, ShowOptions options) => StandIn.Say("ad: Unity Ads " + (placementId ?? "video"));
    }
}

public static class AdsManager
{
    public static void LoadAdmobInterstitial() { }
    public static void CancelAdmobInterstitial() { }
    public static void ShowAdmobInterstitial() => StandIn.Say("ad: AdMob interstitial");
    public static void ShowBanner() => StandIn.Say("ad: AdMob banner");
    public static void HideBanner() { }
    public static void ShowHeyzapInterstitial() => StandIn.Say("ad: Heyzap interstitial");
}
