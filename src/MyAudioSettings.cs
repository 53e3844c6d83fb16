using UnityEngine;

/// <summary>
/// Sound effects and background music settings, 1 on and 0 off, kept in PlayerPrefs under "SFX" and
/// "BGMusic". Both are on when nothing is saved.
/// </summary>
public static class MyAudioSettings {
	const string soundEffectsKey = "SFX";
	const string backgroundKey = "BGMusic";
	public static int soundEffects = PlayerPrefs.GetInt(soundEffectsKey, 1);
	public static int background = PlayerPrefs.GetInt(backgroundKey, 1);

	public static int ToggleSaveSoundEffectsSettings () {
		soundEffects = 1 - soundEffects;
		PlayerPrefs.SetInt(soundEffectsKey, soundEffects);
		PlayerPrefs.Save();
		return soundEffects;
	}

	public static int ToggleSaveBackgroundSoundSettings () {
		background = 1 - background;
		PlayerPrefs.SetInt(backgroundKey, background);
		PlayerPrefs.Save();
		return background;
	}
}
