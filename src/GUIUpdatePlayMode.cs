/*
 * Keeps the play-mode HUD in step with game state by refreshing it every 0.05 seconds from a
 * coroutine. It updates the climb and pick-up buttons, ammo text, reload slider, weapon icon,
 * stand/crouch buttons, zoom/reload availability, bomb button, bomb timer and silencer button, and
 * it shows or hides the touch controls. OnEnable starts the loop unless the isRunning flag says it
 * is already running, and OnDisable clears that flag. Start takes the weapon and walker references
 * from GameReferences when one exists and resets the static climb flags.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Galbenex;

public class GUIUpdatePlayMode : MonoBehaviour
{
	public Button btn_zoom;
	public Button btn_reload;
	public GameObject btn_stand;
	public GameObject btn_crouch;
	public Button btn_climb;
	public Button btn_Silencer;
	public Color btn_Silencer_Normal;
	public Color btn_Silencer_Disabled;
	public AudioClip btn_Silencer_Sound;
	public Slider sldr_reload;
	public GameObject btn_taptopick;
	public GameObject GunsPanel;
	public Sprite[] Guns;
	public Image currentWeapon;
	public Text txt_ammo;
	public Text txt_Timer;
	public PlayerWeapons playerWeapons;
	public FPSRigidBodyWalker fpsRigidBodyWalker;
	private bool isRunning;
	public GameObject btnBomb;
	[HideInInspector]
	public bool enableBombTimer;
	[HideInInspector]
	public CountDown countDown;
	public Image[] UIControls;
	public static GUIUpdatePlayMode instance;

	private void Awake ()
	{
		instance = this;
	}

	void Start ()
	{
        if (GameReferences.instance)
        {
		    playerWeapons = GameReferences.instance.playerWeapons;
		    fpsRigidBodyWalker = GameReferences.instance.fpsRigidBodyWalker;
        }
		CameraClimber.canClimb = false;
		CameraClimber.climbNow = false;
	}

	IEnumerator UpdateGUI ()
	{
		isRunning = true;
		while (true) {
			UpdateUIControls ();			
			// Only the first image is checked, so UIControls must hold at least one entry; the
			// whole set is toggled only when touch mode differs from what is shown.
			if (UIControls [0].enabled != PlayerControlsSwitch.instance.isTouchControls) {
				foreach (Image img in UIControls) {
					img.enabled = PlayerControlsSwitch.instance.isTouchControls;
				}
			}
			yield return new WaitForSeconds (0.05F);
		}
	}

	void UpdateUIControls ()
	{
        btn_climb.transform.gameObject.SetActive(CameraClimber.canClimb);
        btn_taptopick.SetActive(InputControl.instance.isPickable);
        if (playerWeapons)
        {
            // weaponOrder is indexed by currentWeapon, so the weapon at that slot must carry a
            // WeaponBehavior.
            WeaponBehavior currentWeaponBehavior = playerWeapons.weaponOrder[playerWeapons.currentWeapon].GetComponent<WeaponBehavior>();
            // Slot 0 gets the last Guns sprite, a full slider and no ammo text. Slot 1 gets no
            // ammo text and, further down, disabled zoom and reload. Every other slot shows
            // "bulletsLeft/ammo".
            if (playerWeapons.currentWeapon > 0)
            {
                if (playerWeapons.currentWeapon != 1)
                {
                    txt_ammo.text = currentWeaponBehavior.bulletsLeft + "/" + currentWeaponBehavior.ammo;
                }
                else
                {
                    txt_ammo.text = string.Empty;
                }
                // The slider shows the share of the magazine still loaded, e.g. 15 left of 30
                // gives 0.5.
                sldr_reload.value = currentWeaponBehavior.bulletsLeft / ((float)currentWeaponBehavior.bulletsToReload);
                // Guns is offset by one from the weapon slots, e.g. slot 3 uses Guns[2].
                currentWeapon.sprite = Guns[playerWeapons.currentWeapon - 1];
            }
            else
            {
                currentWeapon.sprite = Guns[Guns.Length - 1];
                sldr_reload.value = 1;
                txt_ammo.text = string.Empty;
            }
            btn_stand.SetActive(fpsRigidBodyWalker.crouched);
            btn_crouch.SetActive(!fpsRigidBodyWalker.crouched);
			btn_zoom.interactable = !(playerWeapons.currentWeapon == 1);
			btn_reload.interactable = !(playerWeapons.currentWeapon == 1);
        }

        if (btnBomb)
        {
            btnBomb.SetActive(DrinkPickup.canPlaceBomb);
        }

		if(enableBombTimer && countDown){
			txt_Timer.gameObject.SetActive(true);
			// Converts the countdown to total seconds before formatting, e.g. 2 minutes and 15
			// seconds gives 135.
			txt_Timer.text = LevelControl.instance.GetTimeString(countDown.minutClock.value * 60 +  countDown.secondClock.value);
		}

        if (btn_Silencer)
        {
            btn_Silencer.gameObject.SetActive(PlayerProfile.instance.barrelBullets > 0);
            // With no barrel bullets left, the silencer status is forced off, so it cannot stay on
            // with nothing to fire.
            if (PlayerProfile.instance.barrelBullets <= 0)
            {
                PlayerProfile.instance.BarrelBulletsStatusProp = false;
            }
            btn_Silencer.gameObject.GetComponent<Image>().color = PlayerProfile.instance.BarrelBulletsStatusProp ? btn_Silencer_Normal : btn_Silencer_Disabled;
            // The button's first child must hold a Text, which shows the remaining barrel bullet
            // count.
            btn_Silencer.transform.GetChild(0).GetComponent<Text>().text = string.Empty + PlayerProfile.instance.barrelBullets;
        }
	}


	void OnEnable ()
	{
		if (!isRunning) {
			// The coroutine is started by name, and isRunning keeps a second loop from starting on
			// re-enable.
			StartCoroutine ("UpdateGUI");
		}
	}

	void OnDisable ()
	{
		isRunning = false; 
	}

	void OnPointerEnter (UnityEngine.EventSystems.PointerEventData ev)
	{
		Debug.print ("hovering...");
	}
}
