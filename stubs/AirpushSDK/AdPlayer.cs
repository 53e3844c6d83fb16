// Stand-in for the VR ad kit's ad players (not the kit): an ad plays for its video's length, then
// raises its end event and removes itself.
using System;
using UnityEngine;

namespace AirpushSDK {
	public abstract class AdPlayer : MonoBehaviour {
		public float videoLength = 5f;
		public bool clickEnabled;

		void Start () {
			Invoke("EndAd", videoLength);
		}

		void EndAd () {
			Debug.Log("[VR ads] " + name + " ended");
			RaiseEnded();
			Destroy(gameObject);
		}

		protected abstract void RaiseEnded ();
	}

	public class Vast2DManager : AdPlayer {
		public event Action OnVast2DDestoryed;

		public void EnableEndcardClick (bool enable) {
			clickEnabled = enable;
		}

		protected override void RaiseEnded () {
			if (OnVast2DDestoryed != null)
				OnVast2DDestoryed();
		}
	}

	public class Vast3DManager : AdPlayer {
		public event Action OnVast3DDestoryed;

		public void EnableEndcardClick (bool enable) {
			clickEnabled = enable;
		}

		protected override void RaiseEnded () {
			if (OnVast3DDestoryed != null)
				OnVast3DDestoryed();
		}
	}

	public class OverlayAdManager : AdPlayer {
		public event Action OnOverlayDestroyed;
		public bool shown;

		public void ShowOverlayAd () {
			shown = true;
		}

		public void EnableOverlayAdClick (bool enable) {
			clickEnabled = enable;
		}

		protected override void RaiseEnded () {
			if (OnOverlayDestroyed != null)
				OnOverlayDestroyed();
		}
	}
}
