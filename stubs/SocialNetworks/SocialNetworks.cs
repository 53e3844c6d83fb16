// Stand-in for the share sheet (not the plug-in): logs what is shared.
using UnityEngine;

public static class SocialNetworks {
	public static void ShareURL (string title, string url) {
		Debug.Log("[Share] " + title + ": " + url);
	}
}
