using UnityEngine;

public class RequestInterstitial : MonoBehaviour {

	/// <summary>
	/// Shows the AdManager's interstitial when it has loaded, then requests the next one.
	/// </summary>
	public void ShowInterstitial(){
		AdManager adManager = GetComponent<AdManager>();

		if(adManager.interstitial != null && adManager.interstitial.IsLoaded()){
			adManager.interstitial.Show();
			adManager.LoadInterstitial();
		}
	}
}
