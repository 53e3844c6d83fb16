// Stand-in for the video-ad service (not the service): no network. A shown video ends the way the
// host chooses for it, as the viewer would: watched, skipped or failed.
using System;

namespace UnityEngine.Advertisements {
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {
		static ShowOptions playing;
		static ShowResult? chosen;

		public static bool IsReady () {
			return true;
		}

		public static void Show (string placementId, ShowOptions options) {
			Debug.Log("[Video ad] playing");
			playing = options;
			if (chosen.HasValue)
				End(chosen.Value);
		}

		/// <summary>Host: ends the video that plays now with this result, or else the next one shown.</summary>
		public static void End (ShowResult result) {
			if (playing == null) {
				chosen = result;
				return;
			}
			ShowOptions options = playing;
			playing = null;
			chosen = null;
			Debug.Log("[Video ad] " + result);
			if (options.resultCallback != null)
				options.resultCallback(result);
		}
	}
}
