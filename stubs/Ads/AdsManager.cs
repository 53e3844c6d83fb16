// Stand-in for the ad mediation manager (not the service): no network; it keeps and logs what the
// game asked of it.
using UnityEngine;

public class AdsManager {
	static AdsManager shared;
	public bool bannerShown;
	public bool showBannerAtTop;
	public string HeyzapPublisherID;

	public static AdsManager Instance {
		get { return SharedObject(); }
	}

	public static AdsManager SharedObject () {
		if (shared == null)
			shared = new AdsManager();
		return shared;
	}

	public void DisableTestMode () {
		Debug.Log("[Ads] test mode off");
	}

	public void DisableLogger () {
		Debug.Log("[Ads] logger off");
	}

	public void Initialize () {
		Debug.Log("[Ads] initialized: publisher " + HeyzapPublisherID + ", banner at " + (showBannerAtTop ? "top" : "bottom"));
	}

	public void showBanner () {
		bannerShown = true;
		Debug.Log("[Ads] banner shown");
	}

	public void hideBanner () {
		bannerShown = false;
		Debug.Log("[Ads] banner hidden");
	}

	public void hideLargeNativeAd () {
		Debug.Log("[Ads] large native ad hidden");
	}
}
