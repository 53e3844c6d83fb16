// Stand-in for the first-person shooter kit's CharacterDamage (not the kit): an enemy's health; when
// it dies, once, GameScores counts the kill and its scripts receive the "Die" message.
using UnityEngine;

public class CharacterDamage : MonoBehaviour {
	public float hitPoints = 100f;
	public GameObject respawnObject;
	bool died;

	public void ApplyDamage (float damage) {
		if (died)
			return;
		hitPoints -= damage;
		if (hitPoints <= 0f) {
			died = true;
			GameScores.instance.kills++;
			SendMessage("Die", SendMessageOptions.DontRequireReceiver);
		}
	}
}
