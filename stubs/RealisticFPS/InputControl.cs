// Stand-in for the first-person shooter kit's InputControl (not the kit): the player's input state.
using UnityEngine;

public class InputControl : MonoBehaviour {
	public static InputControl instance;
	public bool lockControls;
	public bool isPickable;
	public bool zoomHold;
	public bool zoomHoldAuto;
	public float moveX;
	public float moveY;

	void Awake () {
		instance = this;
	}
}
