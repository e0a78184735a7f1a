// Stand-in for the Google Mobile Ads plugin: no ad network is reached. A load marks the ad loaded at
// once, and a show prints one line naming the ad unit.
using GoogleMobileAds.Common;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() => new AdRequest();
		}
	}

	public class AdSize { }

	public class InterstitialAd
	{
		readonly IGoogleMobileAdsInterstitialClient client = new InterstitialClient();

		public InterstitialAd(string adUnitId) => client.CreateInterstitialAd(adUnitId);
		public void LoadAd(AdRequest request) => client.LoadAd(request);
		public bool IsLoaded() => client.IsLoaded();
		public void Show() => client.ShowInterstitial();
		public void Destroy() => client.DestroyInterstitial();
	}
}

namespace GoogleMobileAds.Common
{
	using GoogleMobileAds.Api;

	internal class InterstitialClient : IGoogleMobileAdsInterstitialClient
	{
		string adUnitId;
		bool loaded;

		public void CreateInterstitialAd(string adUnitId) => this.adUnitId = adUnitId;
		public void LoadAd(AdRequest request) => loaded = adUnitId != null;
		public bool IsLoaded() => loaded;
		public void DestroyInterstitial() => loaded = false;

		public void ShowInterstitial()
		{
			if (!loaded) return;
			Host.Out.WriteLine("interstitial: " + adUnitId);
			loaded = false;
		}
	}
}
