// Stand-in for the Heyzap interstitial (not the service): no network; it counts and logs each show.
using UnityEngine;

namespace Heyzap {
	public static class HZInterstitialAd {
		public static int shown;

		public static void Show () {
			shown++;
			Debug.Log("[Ads] interstitial shown");
		}
	}
}
