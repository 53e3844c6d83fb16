using UnityEngine;

namespace Galbenex {
	/// <summary>
	/// A countdown shown as minutes and seconds: it counts down with game time, a second at a time,
	/// and stops at 00:00.
	/// </summary>
	public class CountDown : MonoBehaviour {
		public Clock minutClock;
		public Clock secondClock;
		float elapsed;

		void Update () {
			elapsed += Time.deltaTime;
			if (elapsed < 1f)
				return;
			elapsed -= 1f;
			if (secondClock.value > 0) {
				secondClock.value--;
			} else if (minutClock.value > 0) {
				minutClock.value--;
				secondClock.value = 59;
			}
		}
	}

	[System.Serializable]
	public class Clock {
		public int value;
	}
}
