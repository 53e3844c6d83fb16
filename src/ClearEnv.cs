using UnityEngine;

/// <summary>
/// Made before a level reload or the way to the menu.
/// </summary>
public class ClearEnv : MonoBehaviour {
}
