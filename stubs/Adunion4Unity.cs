// Stand-in for the Adunion4Unity ad SDK: an ad service is not rebuilt here, so it shows no ad and
// only logs each call.
using UnityEngine;

public enum AdSize { Smart }

public class Adunion4Unity {
	static Adunion4Unity instance;

	public static Adunion4Unity Instance {
		get {
			if (instance == null) instance = new Adunion4Unity();
			return instance;
		}
	}

	public void showBannerAd(AdSize size) { Debug.Log("ad: showBannerAd " + size); }
	public void showInterstitialAd(string place) { Debug.Log("ad: showInterstitialAd " + place); }
	public void linkTo(string place) { Debug.Log("ad: linkTo " + place); }
	public void closeBannerAd() { Debug.Log("ad: closeBannerAd"); }
	public void destroy() { Debug.Log("ad: destroy"); }
}
