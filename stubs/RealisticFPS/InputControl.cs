// Stand-in for the first-person shooter kit's InputControl (not the kit): the player's input. While
// the controls are not locked it reads the game's VRInput once a frame: walk moves forward, a read of
// sprint toggles running and auto sprint runs, a read of zoom toggles zoomHold, a read of next weapon
// takes up the next held weapon, a change of the map value shows or hides the map. The fire button
// (Mouse0, the viewer's trigger) fires the weapon in hand.
using UnityEngine;

public class InputControl : MonoBehaviour {
	public static InputControl instance;
	public bool lockControls;
	public bool isPickable;
	public bool zoomHold;
	public bool zoomHoldAuto;
	bool sprintHold;
	public bool sprint;
	public float moveX;
	public float moveY;
	bool mapShown;

	void Awake () {
		instance = this;
	}

	void Update () {
		VRInput vr = VRInput.instance;
		if (lockControls || !vr)
			return;
		moveY = vr.walkForward.Value;
		if (vr.sprint.Value)
			sprintHold = !sprintHold;
		sprint = sprintHold || vr.autoSprint.Value;
		if (vr.zoom.Value)
			zoomHold = !zoomHold;
		PlayerWeapons weapons = GetComponentInChildren<PlayerWeapons>();
		int count = weapons.weaponOrder.Length;
		if (vr.nextWeapon.Value) {
			for (int i = 1; i < count; i++) {
				int next = (weapons.currentWeapon + i) % count;
				if (weapons.weaponOrder[next].GetComponent<WeaponBehavior>().haveWeapon) {
					StartCoroutine(weapons.SelectWeapon(next, false));
					break;
				}
			}
		}
		if (vr.showMap.Value != mapShown) {
			mapShown = !mapShown;
			GUIEvents.instance.ShowMap(mapShown);
		}
		if (Input.GetKeyDown(KeyCode.Mouse0))
			weapons.weaponOrder[weapons.currentWeapon].GetComponent<WeaponBehavior>().Fire();
	}
}
