// Stand-in for the waypoint mover (not the asset): the scripts only switch it off.
using UnityEngine;

public class s_Waypoints : MonoBehaviour {
}
