using UnityEngine;

/// <summary>
/// Skips the stand-up animation that starts a level.
/// </summary>
public class LevelRestartManager : MonoBehaviour {
	public static LevelRestartManager instance;
	public GameStartManger gameStart;

	void Awake () {
		instance = this;
	}

	public void SkipStandupAnim () {
		gameStart.standupEnded();
	}
}
