/*
 * Moves player state between PlayerPrefs and the live gameplay components. Awake loads saved
 * values, finds PlayerWeapons through the main camera's CameraKick and FPSPlayer through the
 * "Player" tag, and creates five Weapon objects bound to that PlayerWeapons. UpdateGamePlay runs
 * prefs to profile to player, and UpdatePrefs runs player to profile to prefs. Every load path
 * ends in UpdateLevels, which turns clip sizes and knife damage into shop levels and asks
 * ShopLockManager to redraw its prices. Bundle purchases apply fixed boosts, either to the live
 * objects or, in the static version, straight to PlayerPrefs.
 */
using UnityEngine;
using System.Collections;

public class PlayerProfile : MonoBehaviour
{
	
	/// <summary>
	/// Four entries in the order sniper, mp5, m4, ak47, filled by UpdateLevels; ShopLockManager
	/// reads entry i-1 for upgrade row i.
	/// </summary>
	[HideInInspector] public int[] magazineLevels;
	[HideInInspector] public float healthHitpoints;
	[HideInInspector] public float barrelBullets;
	bool BarrelBulletsStatus;
	[HideInInspector] public int knifeDamageLevel;
	public Weapon knife;
	public Weapon sniper;
	public Weapon m4;
	public Weapon mp5;
	public Weapon ak47;
	/// <summary>
	/// -1 means no weapon was saved, so SelectWeapon cycles with NextWeapon instead of picking an
	/// index.
	/// </summary>
	[HideInInspector] public int lastWeaponIndex = -1;
	
	private PlayerWeapons pw;
	private FPSPlayer fpsPlayer;
	
	private static string healthHitpointsString = "PlayerHealth";
	private static string barrelBulletsString = "BarrelBullets";
	private static string BarrelBulletsStatusString = "BarrelBulletsStatus";
	private static string LastWeaponIndexString = "LastWeaponIndex";
	
	/// <summary>
	/// Set in Awake and read by ShopLockManager.UpdatePrices, so prices can only be shown once this
	/// Awake has run.
	/// </summary>
	public static PlayerProfile instance;
	
	[HideInInspector]
	public bool BarrelBulletsStatusProp {
		get {
			return BarrelBulletsStatus;
		}
		set {
			BarrelBulletsStatus = value;
		}
	}
	
	void Awake(){
		instance = this;
		magazineLevels = new int[4];
		if(PlayerPrefs.HasKey(healthHitpointsString)){
			healthHitpoints = PlayerPrefs.GetFloat(healthHitpointsString);
		}else{
			healthHitpoints = 5.0f;
		}
		
		if(PlayerPrefs.HasKey(barrelBulletsString)){
			barrelBullets = PlayerPrefs.GetFloat(barrelBulletsString);
		}else{
			barrelBullets = 0.0f;
		}
			
		if(PlayerPrefs.HasKey (BarrelBulletsStatusString)){
			BarrelBulletsStatus = (PlayerPrefs.GetInt(BarrelBulletsStatusString) == 1)?true:false;
		}else{
			BarrelBulletsStatus = false;;
		}
		
		if(PlayerPrefs.HasKey (LastWeaponIndexString)){
			lastWeaponIndex = PlayerPrefs.GetInt(LastWeaponIndexString);
		}else{
			lastWeaponIndex = -1;
		}
		
		knifeDamageLevel = 0;
		
		// Throws unless the main camera has a CameraKick whose weaponObj carries PlayerWeapons and
		// an object tagged "Player" has FPSPlayer.
		pw = Camera.main.transform.GetComponent<CameraKick>().weaponObj.GetComponent<PlayerWeapons>();
		fpsPlayer = GameObject.FindGameObjectWithTag("Player").GetComponent<FPSPlayer>();
		
		knife = new Weapon(1,pw,-1f);
		mp5 = new Weapon(4,pw,-1f);
		ak47 = new Weapon(5,pw,-1f);
		m4 = new Weapon(6,pw,-1f);
		sniper = new Weapon(7,pw,-1f);
		
		// Runs before any weapon data is read from prefs, so these levels come from the freshly
		// constructed weapons until Start calls UpdateFromPrefs.
		UpdateLevels();
	}
	
	void Start(){
		UpdateGamePlay();
	}
	
	/// <summary>
	/// Health is raised to at least 1000 after loading: a saved 250 becomes 1000, and a saved 4000
	/// stays 4000.
	/// </summary>
	public void UpdateGamePlay(){
		UpdateFromPrefs();
		if(healthHitpoints < 1000f){
			healthHitpoints = 1000f;
		}
		UpdateIntoPlayer();

	}
	/// <summary>
	/// Reads the live player first, so the values written to prefs are the current ones.
	/// </summary>
	public void UpdatePrefs(){
		UpdateFromPlayer();
		UpdateIntoPrefs();
	}
	
	void UpdateLevels(){
		// Integer division gives one level per 10 sniper rounds or 30 rounds for the others,
		// rounding down: a clip of 30 gives sniper level 3, and an mp5 clip of 45 gives level 1.
		magazineLevels[0] = sniper.bulletsPerClip/10;
		magazineLevels[1] = mp5.bulletsPerClip/30;
		magazineLevels[2] = m4.bulletsPerClip/30;
		magazineLevels[3] = ak47.bulletsPerClip/30;
		
		// Damage 70 gives level 2, and damage 104 also gives 2.
		knifeDamageLevel = Mathf.FloorToInt(knife.damage/35f);
		
		// Reruns ShopLockManager.OnEnable to rebuild the price labels; DontRequireReceiver means
		// no error is raised if no method receives the message.
		if(ShopLockManager.instance)
		ShopLockManager.instance.SendMessage("OnEnable", SendMessageOptions.DontRequireReceiver);
	}
	
	public void UpdateFromPrefs(){
		knife.StoreFromPrefs();
		mp5.StoreFromPrefs();
		ak47.StoreFromPrefs();
		m4.StoreFromPrefs();
		sniper.StoreFromPrefs();
		
		if(PlayerPrefs.HasKey(healthHitpointsString)){
			// The saved health is clamped to 5..1000000, and a missing key gives 1000, where Awake
			// falls back to 5.
			healthHitpoints = Mathf.Clamp(PlayerPrefs.GetFloat(healthHitpointsString),5.0f,1000000f);
		}else{
			healthHitpoints = 1000.0f;
		}
		
		if(PlayerPrefs.HasKey (BarrelBulletsStatusString)){
			BarrelBulletsStatus = (PlayerPrefs.GetInt(BarrelBulletsStatusString) == 1)?true:false;
		}else{
			BarrelBulletsStatus = false;
		}
		
		if(PlayerPrefs.HasKey(barrelBulletsString)){
			barrelBullets = (PlayerPrefs.GetFloat(barrelBulletsString));
		}else{
			barrelBullets = 0.0f;
		}
		
		if(PlayerPrefs.HasKey (LastWeaponIndexString)){
			lastWeaponIndex = PlayerPrefs.GetInt(LastWeaponIndexString);
		}else{
			lastWeaponIndex = -1;
		}
		
		
		UpdateLevels();
	}
	
	public void UpdateIntoPrefs(){
		knife.StoreIntoPrefs();
		mp5.StoreIntoPrefs();
		ak47.StoreIntoPrefs();
		m4.StoreIntoPrefs();
		sniper.StoreIntoPrefs();
		
		PlayerPrefs.SetFloat(healthHitpointsString,healthHitpoints);
		PlayerPrefs.SetFloat(barrelBulletsString,barrelBullets);
		PlayerPrefs.SetInt(BarrelBulletsStatusString,(BarrelBulletsStatus)?1:0);
		PlayerPrefs.SetInt(LastWeaponIndexString,lastWeaponIndex);
		PlayerPrefs.Save();
	}
	
	public void UpdateFromPlayer(){
		knife.StoreFromPlayer(pw);
		mp5.StoreFromPlayer(pw);
		ak47.StoreFromPlayer(pw);
		m4.StoreFromPlayer(pw);
		sniper.StoreFromPlayer(pw);
		healthHitpoints = fpsPlayer.hitPoints;
		// After a failed level the previously saved weapon index is kept.
		if(LevelControl.instance.currentGameStatus != GameStatus.Failed){
			lastWeaponIndex = pw.currentWeapon;
		}
		
		UpdateLevels();
	}
	
	public void UpdateIntoPlayer(){
		knife.StoreIntoPlayer(pw);
		mp5.StoreIntoPlayer(pw);
		ak47.StoreIntoPlayer(pw);
		m4.StoreIntoPlayer(pw);
		sniper.StoreIntoPlayer(pw);
		fpsPlayer.hitPoints = healthHitpoints;
		// Weapon selection happens 0.2 s later through the coroutine.
		StartCoroutine(SelectWeapon(lastWeaponIndex));
	}
	
	/// <summary>
	/// Each boost adds exactly one level step: +35 knife damage, +10 sniper clip, +30 on the other
	/// clips. Health also rises by 3000 and the sniper gets two new clips in reserve, so a sniper
	/// clip of 10 becomes 20 and bulletsLeft gains 40.
	/// </summary>
	public void BundlePurchased(){
		knife.damage += 35;
		
		sniper.bulletsToReload += 10;
		sniper.bulletsPerClip += 10;
		
		mp5.bulletsToReload += 30;
		mp5.bulletsPerClip += 30;
		
		ak47.bulletsToReload += 30;
		ak47.bulletsPerClip += 30;
		
		m4.bulletsToReload += 30;
		m4.bulletsPerClip += 30;
		
		healthHitpoints += 3000;
		
		sniper.bulletsLeft += sniper.bulletsPerClip*2;
		
		// Pushes the boosts into the player and saves them. ShopLockManager.instance must exist
		// here, because this call to UpdatePrices is not guarded.
		UpdateIntoPlayer();
		UpdateIntoPrefs();
		PlayerPrefs.SetInt("RemoveAds",1);
		UpdateLevels();
		ShopLockManager.instance.UpdatePrices();
	}
	
	/// <summary>
	/// Applies the same boosts as BundlePurchased, working only on saved data through temporary
	/// weapons with no PlayerWeapons, so no scene objects are needed. Missing health starts at 5.
	/// </summary>
	public static void BundlePurchasedStatic(){
		float tHealthHitpoints;
		if(PlayerPrefs.HasKey(healthHitpointsString)){
			tHealthHitpoints = PlayerPrefs.GetFloat(healthHitpointsString);
		}else{
			tHealthHitpoints = 5.0f;
		}
		
		Weapon tknife = new Weapon(1,null,35f);
		Weapon tmp5 = new Weapon(4,null,27f);
		Weapon tak47 = new Weapon(5,null,35f);
		Weapon tm4 = new Weapon(6,null,35f);
		Weapon tsniper = new Weapon(7,null,200f);
		
		tknife.StoreFromPrefs();
		tmp5.StoreFromPrefs();
		tak47.StoreFromPrefs();
		tm4.StoreFromPrefs();
		tsniper.StoreFromPrefs();
		
		tknife.damage += 35;
		
		tsniper.bulletsToReload += 10;
		tsniper.bulletsPerClip += 10;
		
		tmp5.bulletsToReload += 30;
		tmp5.bulletsPerClip += 30;
		
		tak47.bulletsToReload += 30;
		tak47.bulletsPerClip += 30;
		
		tm4.bulletsToReload += 30;
		tm4.bulletsPerClip += 30;
		
		tHealthHitpoints += 3000;
		
		tsniper.bulletsLeft += tsniper.bulletsPerClip*2;
		
		tknife.StoreIntoPrefs();
		tmp5.StoreIntoPrefs();
		tak47.StoreIntoPrefs();
		tm4.StoreIntoPrefs();
		tsniper.StoreIntoPrefs();
		
		PlayerPrefs.SetFloat(healthHitpointsString,tHealthHitpoints);
		PlayerPrefs.SetInt("RemoveAds",1);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Searches forward from the current weapon for an owned weapon other than the current one,
	/// wrapping to the start, and waits 0.2 s after each index it checks. Any owned, non-current
	/// weapon passes because the first half of the test already holds, so backupWeapon does not
	/// rule an index out.
	/// </summary>
	public IEnumerator NextWeapon(){
		if(pw.currentWeapon < pw.weaponOrder.Length - 1 ){
			for(int i=pw.currentWeapon;i<pw.weaponOrder.Length; i++){
				if(pw.weaponOrder[i].GetComponent<WeaponBehavior>().haveWeapon && i != pw.currentWeapon || 
					pw.weaponOrder[i].GetComponent<WeaponBehavior>().haveWeapon && i != pw.currentWeapon &&
					i != pw.backupWeapon){
					StartCoroutine(pw.SelectWeapon (i,true));
					break;
				}else{
					// PLAYER HAS ONLY ONE WEAPON (loop weapon list)
					if(i == pw.weaponOrder.Length - 1){
						for(int j=0; j < pw.weaponOrder.Length - 1; j++){
							if(pw.weaponOrder[j].GetComponent<WeaponBehavior>().haveWeapon && j != pw.currentWeapon || 
								pw.weaponOrder[j].GetComponent<WeaponBehavior>().haveWeapon && j != pw.currentWeapon &&
								j != pw.backupWeapon){
								StartCoroutine(pw.SelectWeapon (j,true));
								break;
							}
						}
					}
				}
				yield return new WaitForSeconds(0.2f);
			}
		}
		else{
			// When the current weapon is last in weaponOrder, the scan runs from index 0 up to,
			// but not including, the last index.
			for(int i=0; i<pw.weaponOrder.Length - 1; i++){
				if(pw.weaponOrder[i].GetComponent<WeaponBehavior>().haveWeapon && i != pw.currentWeapon || 
						pw.weaponOrder[i].GetComponent<WeaponBehavior>().haveWeapon && i != pw.currentWeapon &&
						i != pw.backupWeapon){
						StartCoroutine(pw.SelectWeapon(i,true));
						break;
				}
				yield return new WaitForSeconds(0.2f);
			}
		}
	}
	
	/// <summary>
	/// After 0.2 s, selects the given index if a weapon was saved, otherwise cycles to the next
	/// owned weapon.
	/// </summary>
	public IEnumerator SelectWeapon(int index){
		yield return new WaitForSeconds(0.2f);
		if(lastWeaponIndex != -1)
			StartCoroutine(pw.SelectWeapon(index,true));
		else
			StartCoroutine(NextWeapon());
	}
}
