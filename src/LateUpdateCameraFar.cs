using UnityEngine;
using System.Collections;

public class LateUpdateCameraFar : MonoBehaviour {
	private Camera cam;
	// Use this for initialization
	void Start () {
	    cam = GetComponent<Camera>();
	    StartCoroutine(LateUpdater());
	}

	// Update is called once per frame
	void Update () {

	}

	IEnumerator LateUpdater() {
		// Waits until this frame is drawn, so only later frames use 755.
		yield return new WaitForEndOfFrame ();
		cam.farClipPlane = 755;
	}
}
