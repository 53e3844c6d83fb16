// Stand-in for the VR ad kit's CallAdManager (not the kit): no network. It caches the ad asked for
// and answers the scene's AdListenerManager by message, as the native kit does.
using UnityEngine;
using AirpushSDK;

public class CallAdManager : MonoBehaviour {
	string cachedAdType;

	public void call_Vast3D () {
		cachedAdType = AdsManagerUtil.AdType.AD_VAST_3D.ToString();
		Debug.Log("[VR ads] 360 ad cached");
	}

	public void call_ShowCachedAd () {
		AdListenerManager listener = FindObjectOfType<AdListenerManager>();
		if (cachedAdType == null) {
			listener.SendMessage("onError", "no ad cached");
			return;
		}
		string adType = cachedAdType;
		cachedAdType = null;
		listener.SendMessage("onAdReceived", adType);
		listener.SendMessage("onAdLoaded", adType);
	}
}
