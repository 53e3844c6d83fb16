/*
 * On start, configures the shared ads manager for live ads without logging and with a top banner,
 * then initializes it.
 */
using UnityEngine;

public class Ads : MonoBehaviour {

	// Use this for initialization
	void Start () {
        AdsManager.SharedObject().DisableTestMode();
        AdsManager.SharedObject().DisableLogger();
        AdsManager.SharedObject().showBannerAtTop = true;
        AdsManager.SharedObject().HeyzapPublisherID = "YOUR_HEYZAP_PUBLISHER_ID";
        AdsManager.SharedObject().Initialize();
	}
}
