// Stand-in for the share sheet (not the plug-in): records and logs what is shared.
using System.Collections.Generic;
using UnityEngine;

public static class SocialNetworks {
	public static readonly List<string> shared = new List<string>();

	public static void ShareURL (string title, string url) {
		shared.Add(title + " " + url);
		Debug.Log("[Share] " + title + ": " + url);
	}
}
