using UnityEngine;
using System.Collections;

/// <summary>
/// Requests a tracking link, then removes its own object.
/// </summary>
public class PingURL : MonoBehaviour {
	public static PingURL instance;

	void Awake () {
		instance = this;
	}

	public void PingAndDestroy (string url) {
		StartCoroutine(Ping(url));
	}

	IEnumerator Ping (string url) {
		WWW request = new WWW(url);
		while (!request.isDone) {
			yield return null;
		}
		print("Pinged " + url + (request.error == null ? string.Empty : ": " + request.error));
		Destroy(gameObject);
	}
}
