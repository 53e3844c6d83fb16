using UnityEngine;

/// <summary>
/// Turns gaze clicks back on, and keeps the main camera's stereo cameras updating while asked.
/// </summary>
public class VRUIUpdates : MonoBehaviour {
	public static VRUIUpdates instance;

	void Awake () {
		instance = this;
	}

	public void enableClickFtn () {
		GvrPointerInputModule1 gazeInput = FindObjectOfType<GvrPointerInputModule1>();
		if (gazeInput)
			gazeInput.enabled = true;
	}

	void KeepUpdateStereoCameras () {
		Camera.main.GetComponent<StereoController>().keepStereoUpdated = true;
	}

	void DisableKeepUpdateStereoCameras () {
		Camera.main.GetComponent<StereoController>().keepStereoUpdated = false;
	}
}
