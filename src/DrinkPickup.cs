using UnityEngine;

/// <summary>
/// Whether a bomb can be placed here.
/// </summary>
public class DrinkPickup : MonoBehaviour {
	public static bool canPlaceBomb;
}
