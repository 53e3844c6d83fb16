// Stand-in for the standard assets' SmoothLookAt (not the asset): the scripts only switch it on.
using UnityEngine;

public class SmoothLookAt : MonoBehaviour {
}
