using UnityEngine;

/// <summary>
/// Touch or gamepad controls, following GUIEvents' choice, and the warnings shown when no gamepad is
/// connected.
/// </summary>
public class PlayerControlsSwitch : MonoBehaviour {
	public static PlayerControlsSwitch instance;
	public bool isTouchControls;
	public GameObject connectionWarning;
	public GameObject firstTimeConnectionWarning;

	/// <summary>
	/// True while a gamepad is connected.
	/// </summary>
	public bool jsConnectionStatus {
		get {
			foreach (string joystick in Input.GetJoystickNames()) {
				if (!string.IsNullOrEmpty(joystick))
					return true;
			}
			return false;
		}
	}

	void Awake () {
		instance = this;
		isTouchControls = !GUIEvents.GamepadOn;
	}

	public void ShowConnectionWarning (bool show) {
		connectionWarning.SetActive(show);
	}

	public void HideConnectionWarning () {
		ShowConnectionWarning(false);
	}

	public void _1stTimeShowConnectionWarning (bool show) {
		firstTimeConnectionWarning.SetActive(show);
	}

	public void _1stTimeHideConnectionWarning () {
		_1stTimeShowConnectionWarning(false);
	}
}
