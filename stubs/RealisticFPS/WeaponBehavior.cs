// Stand-in for the first-person shooter kit's WeaponBehavior (not the kit): one gun's values.
using UnityEngine;

public class WeaponBehavior : MonoBehaviour {
	public bool haveWeapon;
	public int bulletsPerClip;
	public int bulletsToReload;
	public int bulletsLeft;
	public int ammo;
	public float damage;
}
