/*
 * Declares the interstitial operations a platform client supplies: create for an ad unit, load a
 * request, report readiness, show and destroy.
 */
namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    // Defines the Interstitial CLient interface.
    internal interface IGoogleMobileAdsInterstitialClient
    {
        void CreateInterstitialAd(string adUnitId);

        void LoadAd(AdRequest request);

        bool IsLoaded();

        void ShowInterstitial();

        void DestroyInterstitial();
    }
}
