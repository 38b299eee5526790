/* Stand-in for the ad service: it prints that an ad was asked for and reaches no network. */
using UnityEngine;

public class AdsController : MonoBehaviour {
	public void ShowInterstitialAd () {
		Debug.Log("Ads: an interstitial ad was asked for");
	}
}
