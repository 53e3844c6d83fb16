// Stand-in for the AdMob wrapper (not the service): no network; it logs what it is asked.
using UnityEngine;

public class AdMobCustom {
	public static AdMobCustom instance = new AdMobCustom();

	public void HideInterstitial () {
		Debug.Log("[AdMob] interstitial hidden");
	}
}
