// Stand-in for the VR ad kit's AdsManagerUtil (not the kit): the ad types and the current one.
namespace AirpushSDK {
	public static class AdsManagerUtil {
		public enum AdType { AD_VAST_2D, AD_VAST_3D, AD_PROGRESS_BANNER }

		public static AdType CurrentAdType;
	}
}
