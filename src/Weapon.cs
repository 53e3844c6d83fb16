using UnityEngine;

/// <summary>
/// The saved state of one gun, the slot index of weaponOrder: moved between that slot's
/// WeaponBehavior and PlayerPrefs (keys per slot). Without a PlayerWeapons, damage starts at the
/// given value and the rest at 0.
/// </summary>
public class Weapon {
	public float damage;
	public int bulletsPerClip;
	public int bulletsToReload;
	public int bulletsLeft;
	public int ammo;
	int index;

	public Weapon (int index, PlayerWeapons pw, float damage) {
		this.index = index;
		this.damage = damage;
		if (pw)
			StoreFromPlayer(pw);
	}

	string Key (string field) {
		return "Weapon" + index + field;
	}

	/// <summary>
	/// A missing key keeps the value it had.
	/// </summary>
	public void StoreFromPrefs () {
		damage = PlayerPrefs.GetFloat(Key("Damage"), damage);
		bulletsPerClip = PlayerPrefs.GetInt(Key("BulletsPerClip"), bulletsPerClip);
		bulletsToReload = PlayerPrefs.GetInt(Key("BulletsToReload"), bulletsToReload);
		bulletsLeft = PlayerPrefs.GetInt(Key("BulletsLeft"), bulletsLeft);
		ammo = PlayerPrefs.GetInt(Key("Ammo"), ammo);
	}

	public void StoreIntoPrefs () {
		PlayerPrefs.SetFloat(Key("Damage"), damage);
		PlayerPrefs.SetInt(Key("BulletsPerClip"), bulletsPerClip);
		PlayerPrefs.SetInt(Key("BulletsToReload"), bulletsToReload);
		PlayerPrefs.SetInt(Key("BulletsLeft"), bulletsLeft);
		PlayerPrefs.SetInt(Key("Ammo"), ammo);
	}

	public void StoreFromPlayer (PlayerWeapons pw) {
		WeaponBehavior weapon = pw.weaponOrder[index].GetComponent<WeaponBehavior>();
		damage = weapon.damage;
		bulletsPerClip = weapon.bulletsPerClip;
		bulletsToReload = weapon.bulletsToReload;
		bulletsLeft = weapon.bulletsLeft;
		ammo = weapon.ammo;
	}

	public void StoreIntoPlayer (PlayerWeapons pw) {
		WeaponBehavior weapon = pw.weaponOrder[index].GetComponent<WeaponBehavior>();
		weapon.damage = damage;
		weapon.bulletsPerClip = bulletsPerClip;
		weapon.bulletsToReload = bulletsToReload;
		weapon.bulletsLeft = bulletsLeft;
		weapon.ammo = ammo;
	}
}
