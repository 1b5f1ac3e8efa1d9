// Stand-in for the AdMob plug-in (AdmobAd and the namespace GoogleMobileAds.Api), an ad network that
// cannot be reached here: an interstitial is only logged, and not at all once the ads are disabled.
using UnityEngine;

namespace GoogleMobileAds.Api {
}

public class AdmobAd {
	internal static AdmobAd instance;
	bool disabled;

	public static AdmobAd Instance () {
		if (instance == null) {
			instance = new AdmobAd ();
		}
		return instance;
	}

	public void ShowInterstitialAd () {
		if (!disabled) {
			Debug.Log ("Interstitial ad shown");
		}
	}

	public void LoadInterstitialAd (bool show) {
	}

	public void DisableAd () {
		disabled = true;
	}
}
