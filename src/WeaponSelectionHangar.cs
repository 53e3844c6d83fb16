using UnityEngine;

/// <summary>
/// The hangar's weapon carousel: weaponSwitchIndex is the weapon in front, weaponsScale each
/// weapon's scale at start.
/// </summary>
public class WeaponSelectionHangar : MonoBehaviour {
	public PlayerWeapons playerWeapons;
	public GameObject[] weaponObjs;
	public int[] weaponsIndex;
	[HideInInspector]
	public Vector3[] weaponsScale;
	public int weaponSwitchIndex;

	void Start () {
		weaponsScale = new Vector3[weaponObjs.Length];
		for (int i = 0; i < weaponObjs.Length; i++) {
			weaponsScale[i] = weaponObjs[i].transform.localScale;
		}
	}
}
