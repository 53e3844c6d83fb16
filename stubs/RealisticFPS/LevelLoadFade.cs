// Stand-in for the first-person shooter kit's LevelLoadFade (not the kit): a screen fade that
// removes itself when done.
using UnityEngine;
using System.Collections;

public class LevelLoadFade : MonoBehaviour {
	public Color fadeColor;
	public float alpha;

	public void FadeAndLoadLevel (Color color, float fadeLength, bool fadeIn) {
		fadeColor = color;
		StartCoroutine(Fade(fadeLength, fadeIn));
	}

	IEnumerator Fade (float fadeLength, bool fadeIn) {
		float start = Time.time;
		while (Time.time - start < fadeLength) {
			float part = (Time.time - start) / fadeLength;
			alpha = fadeIn ? 1f - part : part;
			yield return null;
		}
		Destroy(gameObject);
	}
}
