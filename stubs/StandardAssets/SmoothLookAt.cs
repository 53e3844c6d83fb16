// Stand-in for the standard assets' SmoothLookAt (not the asset): faces its target.
using UnityEngine;

public class SmoothLookAt : MonoBehaviour {
	public Transform target;

	void LateUpdate () {
		if (target)
			transform.LookAt(target);
	}
}
