using UnityEngine;

/// <summary>
/// Starts the menu's demo play with VRInput's look-down tutorial.
/// </summary>
public class MenuTutorial : MonoBehaviour {
	public static MenuTutorial instance;
	public GameObject demoPlay;

	void Awake () {
		instance = this;
	}

	public void StartDemoPlay () {
		demoPlay.SetActive(true);
		VRInput.instance.checkforTut = true;
		VRInput.instance.showTutFtn();
	}
}
