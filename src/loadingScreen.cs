using UnityEngine;

/// <summary>
/// Whether the next load goes toward the menu.
/// </summary>
public class loadingScreen : MonoBehaviour {
	public static bool towardMenu;
}
