using UnityEngine;

/// <summary>
/// Plays the button click, the sound effects and the background music of a scene; effects play only
/// while sound effects are on, and music only while it is on.
/// </summary>
public class PlaySound : MonoBehaviour {
	public static PlaySound Click;
	public static AudioSource audioEffect;
	static AudioSource bgMusic;
	public AudioSource clickSource;
	public AudioSource effectsSource;
	public AudioSource musicSource;

	void Awake () {
		Click = this;
		audioEffect = effectsSource;
		bgMusic = musicSource;
	}

	public void PlayButtonSound () {
		PlayEffect(clickSource, clickSource.clip, clickSource.volume, false);
	}

	public static void PlayClipAtPoint (AudioClip clip, Vector3 position, float volume) {
		if (MyAudioSettings.soundEffects != 1 || !clip)
			return;
		GameObject oneShot = new GameObject("One shot audio");
		oneShot.transform.position = position;
		PlayEffect(oneShot.AddComponent<AudioSource>(), clip, volume, false);
		Destroy(oneShot, 2f);
	}

	public static void PlayEffect (AudioSource source, AudioClip clip, float volume, bool loop) {
		if (MyAudioSettings.soundEffects != 1)
			return;
		source.clip = clip;
		source.volume = volume;
		source.loop = loop;
		source.Play();
	}

	public static void PauseEffectsMusic () {
		audioEffect.Pause();
	}

	public static void CheckEffectsMusic () {
		if (MyAudioSettings.soundEffects == 1)
			audioEffect.Play();
		else
			audioEffect.Pause();
	}

	public static void BgMusicCheck () {
		if (MyAudioSettings.background == 1)
			bgMusic.Play();
		else
			bgMusic.Pause();
	}

	public static void PauseBgMusic () {
		bgMusic.Pause();
	}
}
