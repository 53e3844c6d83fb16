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

	/// <summary>
	/// The loaded level starts with time running, also when called from the pause view.
	/// </summary>
	public void LoadEnvPlusLevel (int index) {
		Time.timeScale = 1;
		Application.LoadLevel(index);
	}
}
