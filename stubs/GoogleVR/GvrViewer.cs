// Stand-in for the Google VR kit's GvrViewer (not the kit): the one viewer and its VR mode.
using UnityEngine;

public class GvrViewer : MonoBehaviour {
	static GvrViewer instance;
	public bool VRModeEnabled = true;

	public static GvrViewer Instance {
		get {
			if (!instance)
				instance = new GameObject("GvrViewerMain").AddComponent<GvrViewer>();
			return instance;
		}
	}

	void Awake () {
		if (!instance)
			instance = this;
	}
}
