// Stand-in for the first-person shooter kit's PlayerWeapons (not the kit): the weapons the player
// holds, one of them in hand.
using UnityEngine;
using System.Collections;

public class PlayerWeapons : MonoBehaviour {
	public GameObject[] weaponOrder;
	public int currentWeapon;
	public int backupWeapon;

	/// <summary>
	/// Takes up a held weapon: its object is active and the others are not. A weapon not held is
	/// refused.
	/// </summary>
	public IEnumerator SelectWeapon (int index, bool instant) {
		if (weaponOrder[index].GetComponent<WeaponBehavior>().haveWeapon) {
			currentWeapon = index;
			for (int i = 0; i < weaponOrder.Length; i++) {
				weaponOrder[i].SetActive(i == index);
			}
		}
		yield break;
	}
}
