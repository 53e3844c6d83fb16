using UnityEngine;
using Galbenex;
using UnityEngine.UI;

public class HealthScript : MonoBehaviour {
	public Sprite[] healthImages;
	public Image currentIndicator;
	public FPSPlayer playerHealthScript;
	public Sprite[] armorImages;
	public Image armor;
	public Text armorText;
	public GameObject HealthRecoveryPanel;
	public static HealthScript instance;

	void Start () {
		instance = this;
		//initializing gui with full health
		currentIndicator.sprite = healthImages[0];
        //searching player health script
        if (GameReferences.instance)
        {
		    playerHealthScript = GameReferences.instance.fpsPlayer;
        }
        else
        {
            playerHealthScript = Camera.main.GetComponent<CameraKick>().FPSPlayerComponent;
        }
		if(playerHealthScript.hitPoints < 100)
			HealthRecoveryDialog (true);
	}
	
	void Update () {
		//using player current health to update the indicator sprite
		int val = healthImages.Length -  (int)(playerHealthScript.hitPoints/playerHealthScript.maximumHitPoints*healthImages.Length);
		val = val < 0? 0: val;
		val = val >= healthImages.Length? healthImages.Length - 1: val;
		//makes the bigger portion of cracked glass remaining even at 1 hit point remaining
		val = val == healthImages.Length -1 && playerHealthScript.hitPoints > 0 ? healthImages.Length-2:val; 
		currentIndicator.sprite = healthImages[val];

		//use for armor 
		if(playerHealthScript.hitPoints > playerHealthScript.maximumHitPoints) {
			armor.gameObject.SetActive(true);
			// Hit points above the maximum show as armour percent, e.g. 150 of 100 gives 50%, and
			// 250 of 100 picks the second armour sprite.
			var hp = ((playerHealthScript.hitPoints - playerHealthScript.maximumHitPoints)/playerHealthScript.maximumHitPoints) * 100;
			armor.sprite = armorImages[Mathf.Clamp(Mathf.CeilToInt(hp/100.0f)-1,0,armorImages.Length-1)];
			armorText.text = string.Empty + hp + "%";
		} else {
			armor.gameObject.SetActive(false);
		}
	}

	//if scene/avatar gets destroyed then dialog will be hidden automatically

	//useful when health is low and player tries to use a weapon
	public void HealthRecoveryDialog (bool show) {
		if(show) {
			//make a activate dialog only if the condition called the dialog is valid( dialog is not already called by another source).
			if(LevelControl.instance.GameStatusChange (GameStatus.defaultStatus)){
				LevelControl.instance.PauseTimeScaleToggle(true);
				HealthRecoveryPanel.SetActive (true);
				// Slider shows stored health hit points as a fraction of 1000.
				HealthRecoveryPanel.transform.GetChild(0).GetChild(0).GetComponent<Slider>().value = Mathf.Clamp01(PlayerProfile.instance.healthHitpoints / 1000);
			}
		} else {
			//this is the required path to exit an activated healt recovery dialog
			if(LevelControl.instance.GameStatusChange (GameStatus.Playing)){
				HealthRecoveryPanel.SetActive (false);
				LevelControl.instance.PauseTimeScaleToggle(false);
			} else {
				// If the direct change to Playing fails, the status is passed through the default
				// state first so the dialog can still close.
				LevelControl.instance.GameStatusChange(GameStatus.defaultStatus);
				LevelControl.instance.GameStatusChange(GameStatus.Playing);
				HealthRecoveryPanel.SetActive (false);
				LevelControl.instance.PauseTimeScaleToggle(false);
			}
		}
	}
}
