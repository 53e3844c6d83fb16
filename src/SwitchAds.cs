using UnityEngine;

/// <summary>
/// Switches the ad scene from one ad network to another, or starts the game.
/// </summary>
public class SwitchAds : MonoBehaviour {
	public bool VSAdsAtFirst;
	public GameObject VSAds;
	public GameObject GVRAds;
	public GameObject ImmersvAds;

	/// <summary>
	/// Clears the ad route that LevelControl set and loads the menu.
	/// </summary>
	public void loadGame () {
		PlayerPrefs.DeleteKey("GoToAdScene");
		PlayerPrefs.Save();
		Application.LoadLevel(10);
	}

	public void VSToGVRAds () {
		VSAds.SetActive(false);
		GVRAds.SetActive(true);
	}

	public void VStoImmersv () {
		VSAds.SetActive(false);
		ImmersvAds.SetActive(true);
	}
}
