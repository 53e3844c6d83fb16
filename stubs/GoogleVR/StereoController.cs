// Stand-in for the Google VR kit's StereoController (not the kit): whether the stereo cameras keep
// following the mono camera every frame.
using UnityEngine;

public class StereoController : MonoBehaviour {
	public bool keepStereoUpdated;
}
