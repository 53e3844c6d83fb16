// Stand-in for the first-person shooter kit's FPSPlayer (not the kit): the player's health and death.
using UnityEngine;

public class FPSPlayer : MonoBehaviour {
	public float hitPoints = 100f;
	public float maximumHitPoints = 100f;
	public bool dead;
	public static int reviveCounter;
	public InputControl InputComponent;

	void Awake () {
		if (!InputComponent)
			InputComponent = GetComponent<InputControl>();
	}

	/// <summary>
	/// At 0 hit points or below, the first time in a play offers the revive video; later the player
	/// dies and the level fails. Nothing happens while dead.
	/// </summary>
	public void ApplyDamage (float damage) {
		if (dead)
			return;
		hitPoints -= damage;
		if (hitPoints > 0f)
			return;
		if (reviveCounter == 0) {
			reviveCounter++;
			GUIEvents.instance.WatchVideoDialog();
		} else {
			dead = true;
			LevelControl.instance.GameStatusChange(GameStatus.Failed);
		}
	}
}
