using UnityEngine;

/// <summary>
/// Whether the player can climb here, and the request to climb now.
/// </summary>
public class CameraClimber : MonoBehaviour {
	public static bool canClimb;
	public static bool climbNow;
}
