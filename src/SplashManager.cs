/*
 * Keeps the splash object alive across the scene change and starts an asynchronous load of the
 * scene at levelIndex. Update drives the slider from the load progress, then restores timeScale to
 * 1 and destroys the object once loading is done.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SplashManager : MonoBehaviour {
	public int levelIndex = 1;
	public Slider loadingSlider;
	public float offsetMin;
	public float offsetMax = 0.5f;

	private AsyncOperation loading;

	void Start () {
		DontDestroyOnLoad (gameObject);
		StartCoroutine (LoadNextLevel ());
	}
	
	void Update () {
		if (loading != null) {
			// The clamp limits the bar: progress 0.9 with offsetMax 0.5 shows 0.5.
			loadingSlider.value = Mathf.Clamp (loading.progress, offsetMin, offsetMax);
			if (loading.isDone) {
				Time.timeScale = 1f;
				DestroyImmediate(gameObject);
			}
		}
	}

	IEnumerator LoadNextLevel() {

		loading = Application.LoadLevelAsync (levelIndex);
		yield return new WaitForSeconds(0.01f);
	}
}
