// Stand-in for the first-person shooter kit's CameraKick (not the kit): the camera's links to the
// weapons and the player.
using UnityEngine;

public class CameraKick : MonoBehaviour {
	public GameObject weaponObj;
	public FPSPlayer FPSPlayerComponent;
}
