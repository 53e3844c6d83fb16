// Stand-in for the VR ad kit's video player (not the kit): whether it plays an external video.
using UnityEngine;

namespace AirpushSDK {
	public class VideoPlaybackBehaviour : MonoBehaviour {
		public bool externalVideo;

		public void SetVideoURLState (bool external) {
			externalVideo = external;
		}
	}
}
