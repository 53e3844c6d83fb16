using UnityEngine;

namespace Galbenex {
	/// <summary>
	/// A countdown shown as minutes and seconds.
	/// </summary>
	public class CountDown : MonoBehaviour {
		public Clock minutClock;
		public Clock secondClock;
	}

	[System.Serializable]
	public class Clock {
		public int value;
	}
}
