using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Persists across scene loads, so the scenes find it by name instead of creating a second copy.
/// It holds the interstitial that RequestInterstitial shows.
/// </summary>
public class AdManager : MonoBehaviour {

	public string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
	public InterstitialAd interstitial;

	void Awake(){
		DontDestroyOnLoad (this.gameObject);
	}

	public void LoadInterstitial(){
		if(interstitial != null){
			interstitial.Destroy();
		}
		interstitial = new InterstitialAd(adUnitId);
		interstitial.LoadAd(new AdRequest.Builder().Build());
	}
}
