using UnityEngine;

/// <summary>
/// Loads levels by build index; kept across loads.
/// </summary>
public class LevelController : MonoBehaviour {
	public static LevelController instance;

	void Awake () {
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void LoadEnvPlusLevel (int index) {
		Application.LoadLevel(index);
	}
}
