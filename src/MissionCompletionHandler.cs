using UnityEngine;

/// <summary>
/// Whether the level's mission is complete; LevelControl refuses status changes once it is.
/// </summary>
public class MissionCompletionHandler : MonoBehaviour {
	public static MissionCompletionHandler instance;
	public bool complete;

	void Awake () {
		instance = this;
	}
}
