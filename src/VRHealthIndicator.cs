using UnityEngine;

/// <summary>
/// Searches the FPSPlayer when the hierarchy was loaded, this should be before the component is first updated
/// 
/// This Script should look after the screen overlay effect that shows the player his health status
/// </summary>
[RequireComponent(typeof(GUITexture))]
public class VRHealthIndicator : MonoBehaviour {

	GUITexture health;
	FPSPlayer player;
	private float blinkSpeed = 500f;
	void Start () {
		if (GameReferences.instance) {
			player = GameReferences.instance.fpsPlayer;
		} else {
			player = Camera.main.GetComponent<CameraKick>().FPSPlayerComponent;
		}
		health = GetComponent<GUITexture>();
		// Unparented so that the fixed viewport position set each frame is not moved by a parent
		// transform.
		transform.parent = null;
	}

	void Update () {
		transform.position = new Vector3(0.5f, 0.5f, 1f);

		Color color = health.color;
		// Below 1 hitpoint, the overlay is hidden entirely.
		if (player.hitPoints < 1f) { 	// I'm dead 
			color.a = 0f;
			health.color = color;
			return;
		} else {
			// Opacity grows with damage taken. For example, 25 of 100 hitpoints gives 0.75.
			float opacity = (player.maximumHitPoints - player.hitPoints)/player.maximumHitPoints;
			// PingPong swings between 0 and 100 and is divided by 120, so it peaks at about 0.83
			// of opacity. The final alpha is halved, so it never goes above 0.5.
			color.a = (Mathf.PingPong(Time.time*blinkSpeed, 100)/120f)*opacity;
			color.a = Mathf.Clamp(color.a, 0f, 1f)/2f;
			health.color = color;
		}
	}
}
