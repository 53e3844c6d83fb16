using UnityEngine;

/// <summary>
/// The menu's panels and its sound and music switches.
/// </summary>
public class MenuGUIManager : MonoBehaviour {
	public static MenuGUIManager instance;
	public static string PrevlevelName;
	public GameObject mainPanel;
	public GameObject levelMap;
	public GameObject settingsPanel;
	public GameObject musicOn;
	public GameObject musicOff;
	public GameObject soundOn;
	public GameObject soundOff;

	void Awake () {
		instance = this;
	}

	/// <summary>
	/// Shows the saved settings on the switches and starts the music, as LevelControl does in a level.
	/// </summary>
	void Start () {
		ShowSwitch(soundOn, soundOff, MyAudioSettings.soundEffects == 1);
		ShowSwitch(musicOn, musicOff, MyAudioSettings.background == 1);
		PlaySound.BgMusicCheck();
	}

	void ShowSwitch (GameObject on, GameObject off, bool status) {
		on.SetActive(status);
		off.SetActive(!status);
	}

	public void MenuStartButton_Click () {
		mainPanel.SetActive(false);
		levelMap.SetActive(true);
	}

	public void MenuBackButton_Click () {
		levelMap.SetActive(false);
		settingsPanel.SetActive(false);
		mainPanel.SetActive(true);
	}

	public void MenuSettingsButton_Click () {
		mainPanel.SetActive(false);
		settingsPanel.SetActive(true);
	}

	public void MapLoadLevel () {
		GUIlevelManager.instance.loadSelectedLevel();
	}

	/// <summary>
	/// Sets the setting to status (true on) and saves it, as LevelControl's does.
	/// </summary>
	public void MenuSound_click (bool status) {
		ShowSwitch(soundOn, soundOff, status);
		MyAudioSettings.soundEffects = status ? 0 : 1;
		MyAudioSettings.soundEffects = MyAudioSettings.ToggleSaveSoundEffectsSettings();
	}

	public void MenuMusic_click (bool status) {
		ShowSwitch(musicOn, musicOff, status);
		MyAudioSettings.background = status ? 0 : 1;
		MyAudioSettings.background = MyAudioSettings.ToggleSaveBackgroundSoundSettings();
		PlaySound.BgMusicCheck();
	}
}
