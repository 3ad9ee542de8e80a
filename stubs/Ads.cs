// Stand-ins for the ad SDKs the game calls (Chartboost, AdController, Ads_Manager): there is no ad
// network here; each call is printed and no ad is ever shown.
using UnityEngine;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation();
    }

    public static class Chartboost
    {
        public static void cacheInterstitial(CBLocation location) => Debug.Log("Chartboost.cacheInterstitial");
        public static void showInterstitial(CBLocation location) => Debug.Log("Chartboost.showInterstitial: no ad");
    }
}

public static class AdController
{
    public const int TYPE_DISPLAY = 0;
    public static void initAdWithSectionId(string sectionId, int type) => Debug.Log("AdController.initAdWithSectionId");
    public static void loadAd() => Debug.Log("AdController.loadAd: no ad");
}

public static class Ads_Manager
{
    public static void ADMOB_INT_REQUEST() => Debug.Log("Ads_Manager.ADMOB_INT_REQUEST");
    public static void ShowInterstitial() => Debug.Log("Ads_Manager.ShowInterstitial: no ad");
}
