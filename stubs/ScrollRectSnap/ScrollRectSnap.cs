// Stand-in for the scroll-snap UI helper (not the helper): index is the item centred in the list.
using UnityEngine;

public class ScrollRectSnap : MonoBehaviour {
	public int index;
}
