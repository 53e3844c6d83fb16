using UnityEngine;

/// <summary>
/// Ends the intro: its objects off, the level start on.
/// </summary>
public class CutsceneUIManager : MonoBehaviour {
	public static CutsceneUIManager instance;
	public GameObject[] introObjects;
	public GameObject levelStart;

	void Awake () {
		instance = this;
	}

	public void CutsceneEnded () {
		foreach (GameObject introObject in introObjects) {
			introObject.SetActive(false);
		}
		levelStart.SetActive(true);
	}
}
