// Stand-in for the first-person shooter kit's WeaponBehavior (not the kit): one gun's values and its
// shot. A weapon with a clip spends one of bulletsLeft a shot, and an empty clip reloads from ammo
// instead; hands and knife strike within a short reach. Each shot counts in GameScores as fired; a
// ray from the camera ahead that meets an enemy's CharacterDamage counts a hit (and a headshot in
// the top 15 % of its collider) and applies the damage.
using UnityEngine;

public class WeaponBehavior : MonoBehaviour {
	public bool haveWeapon;
	public int bulletsPerClip;
	public int bulletsToReload;
	public int bulletsLeft;
	public int ammo;
	public float damage;
	public float meleeReach = 2.5f;

	public void Fire () {
		if (bulletsPerClip > 0) {
			if (bulletsLeft <= 0) {
				int reload = Mathf.Clamp(ammo, 0, bulletsToReload);
				bulletsLeft += reload;
				ammo -= reload;
				return;
			}
			bulletsLeft--;
		}
		GameScores.instance.fired++;
		Transform view = Camera.main.transform;
		RaycastHit hit;
		if (!Physics.Raycast(view.position, view.forward, out hit, bulletsPerClip > 0 ? Mathf.Infinity : meleeReach))
			return;
		CharacterDamage enemy = hit.collider.GetComponent<CharacterDamage>();
		if (!enemy)
			return;
		GameScores.instance.hits++;
		Bounds body = hit.collider.bounds;
		if (hit.point.y > body.min.y + 0.85f * body.size.y)
			GameScores.instance.headshots++;
		enemy.ApplyDamage(damage);
	}
}
