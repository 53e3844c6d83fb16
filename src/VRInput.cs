/*
 * Holds VR input state as VRInputControl values that gaze actions set through StartWalk, StopWalk
 * and the Toggle methods. The four toggles share one 1.5 s debounce, and walking has its own.
 * LateUpdate derives autoSprint from how long walking has lasted. It also runs a one-time
 * look-down tutorial recorded under the PlayerPrefs key "shownTutorial".
 */
using UnityEngine;
using UnityEngine.UI;

public class VRInput : MonoBehaviour {
	public bool checkforTut; 
	public GameObject tutPanel;
	public Text guideText;
	public static VRInput instance;
	/// <summary>
	/// lastClickTime is shared by the sprint, zoom, weapon and map toggles; lastWalkClickTime
	/// serves ToggleWalk, StartWalk and auto-sprint.
	/// </summary>
	private float lastClickTime, lastWalkClickTime;
	private float clickDelay = 1.5f;

	public VRInputControl<bool> sprint;
	public VRInputControl<bool> autoSprint;
	public VRInputControl<bool> zoom;
	public VRInputControl<bool> showMap;
	public VRInputControl<bool> nextWeapon;
	public VRInputControl<float> walkForward;


	void OnEnable () {
		checkforTut = false;
		instance = this;
		// Backdates the last clicks so the first toggle after enabling is accepted right away.
		lastClickTime = lastWalkClickTime = Time.time - clickDelay;
		Init();
	}

	public void showTutFtn(){
		if (!PlayerPrefs.HasKey ("shownTutorial")) {
			tutPanel.SetActive(true);
			guideText.gameObject.SetActive(true);
			guideText.text = "Look Down to Start Walking";
		}
	}

	/// <summary>
	/// Creates new instances for all six controls on every enable, so earlier state is dropped, and
	/// outside references to the old instances keep pointing at the old objects.
	/// </summary>
	private void Init () {
		
		sprint = new VRInputControl<bool>();
		sprint.shouldRestoreAfterGet = true;
		sprint.restoreableValue = false;
		sprint.Value = false;

		autoSprint = new VRInputControl<bool>();
		autoSprint.shouldRestoreAfterGet = false;
		autoSprint.restoreableValue = false;
		autoSprint.Value = false;

		zoom = new VRInputControl<bool>();
		zoom.shouldRestoreAfterGet = true;
		zoom.restoreableValue = false;
		zoom.Value = false;

		this.showMap = new VRInputControl<bool>();
		this.showMap.shouldRestoreAfterGet = false;
		this.showMap.restoreableValue = false;
		this.showMap.Value = false;

		nextWeapon = new VRInputControl<bool>();
		nextWeapon.shouldRestoreAfterGet = true;
		nextWeapon.restoreableValue = false;
		nextWeapon.Value = false;

		walkForward = new VRInputControl<float>();
		walkForward.shouldRestoreAfterGet = false;
		walkForward.restoreableValue = 0f;
		walkForward.Value = 0f;
	}
	void LateUpdate ()  {
		// Auto-sprint turns on only after the player has walked continuously for at least
		// clickDelay (1.5 s) since the last walk toggle or look-down start.
		autoSprint.Value = (walkForward.Value == 1f && Time.time - lastWalkClickTime >= clickDelay);
	}
	public void ToggleWalk () {	
		// Because of the <= test, a toggle exactly 1.5 s after the last one is ignored: after a
		// click at 10.0, a click at 11.5 is rejected and one at 11.6 is accepted.
		if (Time.time - lastWalkClickTime <= clickDelay) {
			return;
		}
		// Subtracting from 1 flips the value between 0 and 1.
		walkForward.Value = 1f - walkForward.Value;
		lastWalkClickTime = Time.time;
	}
	public void StartWalk () {
		// When the tutorial is being checked and hasn't been completed, looking down moves it to
		// the "Look Up to Stop" step.
		if (checkforTut == true) {
			if (!PlayerPrefs.HasKey ("shownTutorial")) {
				watchedDown = true;
				guideText.text = "Look Up to Stop";
			}
		}
		walkForward.Value = 1f;
		// Resetting the walk time here means auto-sprint needs 1.5 s of walking from this moment.
		lastWalkClickTime = Time.time;
	}

	private void hidetut () {
		if (!PlayerPrefs.HasKey ("shownTutorial")) {
			guideText.gameObject.SetActive(false);
			PlayerPrefs.SetString("shownTutorial","true");
			guideText.text = "";
		}
	}

	private bool watchedDown = false;


	public void StopWalk () {
		walkForward.Value = 0f;
		if (watchedDown == true) {
			// Hides the guide after 2 s and stores the PlayerPrefs key, so the tutorial is not
			// shown again.
			Invoke ("hidetut", 2f);
			watchedDown = false;
		}

	}

	public void ToggleSprint () {
		// Sprint, zoom, weapon and map share lastClickTime, so using one blocks the others for 1.5
		// s.
		if (Time.time - lastClickTime <= clickDelay) {
			return;
		}
		sprint.Value = !sprint.Value;
		lastClickTime = Time.time;
	}
	
	public void ToggleZoom () {
		if (Time.time - lastClickTime <= clickDelay) {
			return;
		}
		zoom.Value = !zoom.Value;
		lastClickTime = Time.time;
		
		// Starts updating the stereo cameras right away and stops after 0.5 s, covering the zoom
		// change.
		VRUIUpdates.instance.Invoke("KeepUpdateStereoCameras", 0f);
		VRUIUpdates.instance.Invoke("DisableKeepUpdateStereoCameras", 0.5f);
	}
	
	public void ToggleNextWeapon () {
		if (Time.time - lastClickTime <= clickDelay) {
			return;
		}
		
		nextWeapon.Value = !nextWeapon.Value;
		lastClickTime = Time.time;
	}

	public void ToggleMap () {
		if (Time.time - lastClickTime <= clickDelay) {
			return;
		}
		
		this.showMap.Value = !this.showMap.Value;
		lastClickTime = Time.time;
	}
}
