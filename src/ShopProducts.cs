/*
 * Runs a shop screen with two snapping carousels, upgrades and items, whose current index picks
 * the product shown and bought. Each frame, Update writes the selected products' descriptions into
 * the two labels and counts down a status-message timer. BuyNow checks cash against the selected
 * price, syncs PlayerProfile from the player, applies the purchase, writes it back to the player
 * and to prefs, then deducts cash and shows a status message. When cash is short, the buy-coins
 * dialog opens showing the current balance.
 */
using UnityEngine;
using UnityEngine.UI;
public class ShopProducts : MonoBehaviour {
	/// <summary>
	/// Indexed by itemsSnap.index. BuyNow gives fixed meanings to indices 0 to 5, and
	/// HealthRecoveryPurchased also uses entry 1 directly.
	/// </summary>
	public Product[] items;
	/// <summary>
	/// Indexed by upgradesSnap.index. BuyNow maps 0 to knife damage and 1 to 4 to magazine upgrades
	/// for sniper, mp5, m4 and ak47.
	/// </summary>
	public Product[] upgrades;
	public Text upgradesText,itemText;
	public ScrollRectSnap upgradesSnap,itemsSnap;
	/// <summary>
	/// Used only by the ammo items (3 and 4), which read the current weapon and its clip size from
	/// it.
	/// </summary>
	private PlayerWeapons playerWeapons;
	public Text statusText;
	public Image statusImage;
	/// <summary>
	/// Entry 0 goes with success messages and the coin sound, entry 1 with refusals, so at least
	/// two sprites are needed.
	/// </summary>
	public Sprite[] statusSprite;
	public GameObject BuyCoinsDialog;
	public Text BuyCoinsDialogText;
	public AudioClip coinSound;
	/// <summary>
	/// Frames left before the status message is hidden. UpdateStatus sets it to 100 and Update
	/// counts it down.
	/// </summary>
	private int counter;
	/// <summary>
	/// Cap on each upgrade level. A purchase at this level shows "Fully upgraded!" and charges
	/// nothing.
	/// </summary>
	public int maxLevels=5;
	void Start () {
		// Only searches when no reference is assigned. It tries the object tagged "gun" first,
		// then the weapon object held by the main camera's CameraKick.
		if(!playerWeapons){
			GameObject gun=GameObject.FindGameObjectWithTag("gun");
			if(gun)
				playerWeapons=gun.GetComponent<PlayerWeapons>();

			if(!playerWeapons){
				playerWeapons=Camera.main.transform.GetComponent<CameraKick>().weaponObj.GetComponent<PlayerWeapons>();
			}
		}
		DisableStatusContent();
	}

	// Update is called once per frame
	void Update () {
		// Both labels track the carousels every frame, so the description follows the snapped item
		// without any extra event.
		upgradesText.text=upgrades[upgradesSnap.index].productDescription;
		itemText.text=items[itemsSnap.index].productDescription;

		// With counter set to 100, a message stays for 100 frames, about 1.7 s at 60 fps. Once the
		// counter reaches zero, DisableStatusContent runs on every frame.
		if (counter > 0) {
			counter--;
		} else {
			DisableStatusContent();
		}
	}
	/// <summary>
	/// The upgrades carousel is checked first, so it wins if both carousels are active in the
	/// hierarchy.
	/// </summary>
	public void BuyNow() {
		if (upgradesSnap.gameObject.activeInHierarchy) {
			// The comparison is >=, so exact cash is enough: with cash 500 and price 500 the
			// purchase goes through and leaves 0.
			if (GameScores.instance.cash >= upgrades[upgradesSnap.index].productPrice) {
				// Syncing from the player first means the change starts from the player's current
				// values before UpdateIntoPlayer and UpdateIntoPrefs write it back.
				PlayerProfile.instance.UpdateFromPlayer ();
				switch (upgradesSnap.index) {
				case 0:
					// Each level adds 35 damage. With maxLevels 5, at most five purchases add 175
					// in total. Cash is deducted only on a successful upgrade.
					if (PlayerProfile.instance.knifeDamageLevel < maxLevels) {
						PlayerProfile.instance.knife.damage += 35f;
						PlayerProfile.instance.knifeDamageLevel++;
						PlayerProfile.instance.UpdateIntoPlayer ();
						PlayerProfile.instance.UpdateIntoPrefs ();
						GameScores.instance.cash -= upgrades [upgradesSnap.index].productPrice;
						UpdateStatus ("Done!", 0);
					} else {
						UpdateStatus ("Fully upgraded!", 1);
					}
					break;
				
				case 1:
					// magazineLevels is ordered sniper, mp5, m4, ak47, which is one behind the
					// upgrade index. The sniper gains 10 rounds per level; the other guns gain 30.
					if (PlayerProfile.instance.magazineLevels [0] < maxLevels) {
						PlayerProfile.instance.magazineLevels [0]++;
						PlayerProfile.instance.sniper.bulletsPerClip += 10;
						PlayerProfile.instance.sniper.bulletsToReload += 10;
						PlayerProfile.instance.UpdateIntoPlayer ();
						PlayerProfile.instance.UpdateIntoPrefs ();
						GameScores.instance.cash -= upgrades [upgradesSnap.index].productPrice;
						UpdateStatus ("Done!", 0);
					} else {
						UpdateStatus ("Fully upgraded!", 1);
					}
					break;

				case 2:
					if (PlayerProfile.instance.magazineLevels [1] < maxLevels) {
						PlayerProfile.instance.magazineLevels [1]++;
						PlayerProfile.instance.mp5.bulletsPerClip += 30;
						PlayerProfile.instance.mp5.bulletsToReload += 30;
						PlayerProfile.instance.UpdateIntoPlayer ();
						PlayerProfile.instance.UpdateIntoPrefs ();
						GameScores.instance.cash -= upgrades [upgradesSnap.index].productPrice;
						UpdateStatus ("Done!", 0);
					} else {
						UpdateStatus ("Fully upgraded!", 1);
					}
					break;
				case 3:
					if (PlayerProfile.instance.magazineLevels [2] < maxLevels) {
						PlayerProfile.instance.magazineLevels [2]++;
						PlayerProfile.instance.m4.bulletsPerClip += 30;
						PlayerProfile.instance.m4.bulletsToReload += 30;
						PlayerProfile.instance.UpdateIntoPlayer ();
						PlayerProfile.instance.UpdateIntoPrefs ();
						GameScores.instance.cash -= upgrades [upgradesSnap.index].productPrice;
						UpdateStatus ("Done!", 0);
					} else {
						UpdateStatus ("Fully upgraded!", 1);
					}
					break;
				
				case 4:
					if (PlayerProfile.instance.magazineLevels [3] < maxLevels) {
						PlayerProfile.instance.magazineLevels [3]++;
						PlayerProfile.instance.ak47.bulletsPerClip += 30;
						PlayerProfile.instance.ak47.bulletsToReload += 30;
						PlayerProfile.instance.UpdateIntoPlayer ();
						PlayerProfile.instance.UpdateIntoPrefs ();
						GameScores.instance.cash -= upgrades [upgradesSnap.index].productPrice;
						UpdateStatus ("Done!", 0);
					} else {
						UpdateStatus ("Fully upgraded!", 1);
					}
					break;

				// Any other upgrade index changes nothing and charges nothing, but UpdatePrices
				// below still runs.
				default:
					break;
				}
				// Runs after every upgrade attempt, refused ones included, and needs a
				// ShopLockManager on this GameObject.
				GetComponent<ShopLockManager>().UpdatePrices();
				
			} else {
				UpdateCoinStatus (true);
			}
		} else if (itemsSnap.gameObject.activeInHierarchy) {
			// The items branch uses the same >= price check and the same profile sync order as the
			// upgrades branch.
			if (GameScores.instance.cash >= items[itemsSnap.index].productPrice) {
				PlayerProfile.instance.UpdateFromPlayer();
				switch (itemsSnap.index) {
				case 0:
					// The health items add 3000, 1000 and 2000 hit points for indices 0, 1 and 2.
					PlayerProfile.instance.healthHitpoints += 3000f;
					PlayerProfile.instance.UpdateIntoPlayer();
					PlayerProfile.instance.UpdateIntoPrefs();
					GameScores.instance.cash -= items [itemsSnap.index].productPrice;
					UpdateStatus ("Done!", 0);
					break;
				
				case 1:
					PlayerProfile.instance.healthHitpoints += 1000f;
					PlayerProfile.instance.UpdateIntoPlayer();
					PlayerProfile.instance.UpdateIntoPrefs();
					GameScores.instance.cash -= items [itemsSnap.index].productPrice;
					UpdateStatus ("Done!", 0);
					break;
				
				case 2:
					PlayerProfile.instance.healthHitpoints += 2000f;
					PlayerProfile.instance.UpdateIntoPlayer();
					PlayerProfile.instance.UpdateIntoPrefs();
					GameScores.instance.cash -= items [itemsSnap.index].productPrice;
					UpdateStatus ("Done!", 0);
					break;
				
				case 3:
					// Ammo can be bought only when the current weapon index is above 3. Indices 4
					// to 7 map to mp5, ak47, m4 and sniper.
					if (playerWeapons.currentWeapon > 3) {
						switch (playerWeapons.currentWeapon) {
						case 4:
							// Adds one clip's worth of ammo, read from the current weapon's
							// WeaponBehavior in weaponOrder. For example, a clip of 30 adds 30
							// ammo.
							PlayerProfile.instance.mp5.ammo += playerWeapons.weaponOrder [playerWeapons.currentWeapon].GetComponent<WeaponBehavior>().bulletsPerClip;
							PlayerProfile.instance.UpdateIntoPlayer ();
							PlayerProfile.instance.UpdateIntoPrefs ();
							break;
						case 5:
							PlayerProfile.instance.ak47.ammo += playerWeapons.weaponOrder [playerWeapons.currentWeapon].GetComponent<WeaponBehavior>().bulletsPerClip;
							PlayerProfile.instance.UpdateIntoPlayer ();
							PlayerProfile.instance.UpdateIntoPrefs ();
							break;
						case 6:
							PlayerProfile.instance.m4.ammo += playerWeapons.weaponOrder [playerWeapons.currentWeapon].GetComponent<WeaponBehavior>().bulletsPerClip;
							PlayerProfile.instance.UpdateIntoPlayer ();
							PlayerProfile.instance.UpdateIntoPrefs ();
							break;
						case 7:
							PlayerProfile.instance.sniper.ammo += playerWeapons.weaponOrder [playerWeapons.currentWeapon].GetComponent<WeaponBehavior>().bulletsPerClip;
							PlayerProfile.instance.UpdateIntoPlayer ();
							PlayerProfile.instance.UpdateIntoPrefs ();
							break;

						default:
							break;
						}
						GameScores.instance.cash -= items [itemsSnap.index].productPrice;
						UpdateStatus ("Done!", 0);
					} else {
						UpdateStatus ("Can't buy for this weapon!", 1);
					}
					break;
				case 4:
					if (playerWeapons.currentWeapon > 3) {
						switch (playerWeapons.currentWeapon) {
						case 4:
							// Item 4 adds two clips: a clip of 30 adds 60 ammo.
							PlayerProfile.instance.mp5.ammo += playerWeapons.weaponOrder [playerWeapons.currentWeapon].GetComponent<WeaponBehavior>().bulletsPerClip*2;
							PlayerProfile.instance.UpdateIntoPlayer ();
							PlayerProfile.instance.UpdateIntoPrefs ();
							break;
						case 5:
							PlayerProfile.instance.ak47.ammo += playerWeapons.weaponOrder [playerWeapons.currentWeapon].GetComponent<WeaponBehavior>().bulletsPerClip*2;
							PlayerProfile.instance.UpdateIntoPlayer ();
							PlayerProfile.instance.UpdateIntoPrefs ();
							break;
						case 6:
							PlayerProfile.instance.m4.ammo += playerWeapons.weaponOrder [playerWeapons.currentWeapon].GetComponent<WeaponBehavior>().bulletsPerClip*2;
							PlayerProfile.instance.UpdateIntoPlayer ();
							PlayerProfile.instance.UpdateIntoPrefs ();
							break;
						case 7:
							PlayerProfile.instance.sniper.ammo += playerWeapons.weaponOrder [playerWeapons.currentWeapon].GetComponent<WeaponBehavior>().bulletsPerClip*2;
							PlayerProfile.instance.UpdateIntoPlayer ();
							PlayerProfile.instance.UpdateIntoPrefs ();
							break;

						default:
							break;
						}
						GameScores.instance.cash -= items [itemsSnap.index].productPrice;
						UpdateStatus ("Done!", 0);
					} else {
						UpdateStatus ("Can't buy for this weapon!", 1);
					}
				break;
				case 5:
					// Item 5 adds 20 to barrelBullets.
					PlayerProfile.instance.barrelBullets += 20f;
					PlayerProfile.instance.UpdateIntoPlayer();
					PlayerProfile.instance.UpdateIntoPrefs();
					GameScores.instance.cash -= items [itemsSnap.index].productPrice;
					UpdateStatus ("Done!", 0);
					break;

				default:
					break;
				}
			} else {
				UpdateCoinStatus (true);
			}
		} else {
			// Reached when neither carousel is active in the hierarchy.
			UpdateStatus ("Unknown!", 1);
		}
		
	}

	/// <summary>
	/// Clears the text and sprite, hides both, and zeroes the timer, so the next UpdateStatus
	/// starts from a blank state.
	/// </summary>
	void DisableStatusContent() {
		statusText.text = string.Empty;
		statusImage.sprite = null;

		statusText.gameObject.SetActive(false);
		statusImage.gameObject.SetActive(false);

		counter = 0;
	}

	void EnableStatusContent() {
		statusText.gameObject.SetActive(true);
		statusImage.gameObject.SetActive(true);
	}

	/// <summary>
	/// Index 0 marks success and also plays the coin sound at the world origin; any other index
	/// only shows the message and sprite.
	/// </summary>
	void UpdateStatus(string str, int index) {
		EnableStatusContent();

		statusText.text = str;
		statusImage.sprite = statusSprite[index];

		// Restarts the 100-frame display, so a new message replaces the old one and gets the full
		// duration.
		counter = 100;

		if (index == 0) {
			PlaySound.PlayClipAtPoint(coinSound, new Vector3(0f, 0f, 0f), 1f);
		}
	}

	public void UpdateCoinStatus(bool show) {
		// Concatenating with string.Empty turns the integer cash into text for the dialog; passing
		// show false hides the dialog.
		BuyCoinsDialogText.text = string.Empty + GameScores.instance.cash;
		BuyCoinsDialog.SetActive(show);
	}

	/// <summary>
	/// Buys the items[1] product straight from the health-recovery dialog without using the
	/// carousel. It adds 1000 hit points, resumes play and closes the dialog, or opens the
	/// buy-coins dialog if cash is short.
	/// </summary>
	public void HealthRecoveryPurchased() {
		if (GameScores.instance.cash >= items[1].productPrice) {
			PlayerProfile.instance.UpdateFromPlayer();
			
			PlayerProfile.instance.healthHitpoints += 1000f;
			PlayerProfile.instance.UpdateIntoPlayer();
			PlayerProfile.instance.UpdateIntoPrefs();

			GameScores.instance.cash -= items [1].productPrice;
			// The slider shows hit points divided by 1000, clamped to 0..1. For example, 400 plus
			// 1000 gives 1400, which becomes 1.4 and is clamped to 1.
			HealthScript.instance.HealthRecoveryPanel.transform.GetChild(0).GetChild(0).GetComponent<Slider>().value = Mathf.Clamp01(PlayerProfile.instance.healthHitpoints / 1000f);
			LevelControl.instance.GameStatusChange(GameStatus.Playing);

			HealthScript.instance.HealthRecoveryDialog(false);
		} else {
			UpdateCoinStatus(true);
		}
	}

	/// <summary>
	/// Enabling or disabling the shop clears any leftover status message.
	/// </summary>
	void OnEnable () {
		counter = 0;
		DisableStatusContent();
	}

	void OnDisable () {
		counter = 0;
		DisableStatusContent();
	}
}
