/*
 * Runs the shop screen: switches between the items and upgrades panels, shows or hides the bundle,
 * and labels upgrade prices. OnEnable keeps one copy of the ShopProducts upgrade list as base
 * prices. UpdatePrices then multiplies each base price by the matching level read from
 * PlayerProfile.instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopLockManager : MonoBehaviour {
	public PlayerWeapons pw;
	public Image shopBG;
	public GameObject items;
	public GameObject upgrades;
	public Sprite itemsSprite;
	public Sprite upgradesSprite;
	public Text[] upgradesPrice;
	private Product[] upgradesTemp;
	private ShopProducts sp;
	
	public GameObject BundleObj;
	public GameObject BundleBtn;

	public static ShopLockManager instance;
	
	// Use this for initialization
	
	void Start ()
	{
		// Set only in Start, so PlayerProfile's refresh through this instance is skipped until
		// then.
		instance = this;
		if(pw == null)
			pw = Camera.main.transform.GetComponent<CameraKick>().weaponObj.GetComponent<PlayerWeapons>();
		
	}
	
	void OnEnable(){
		
		sp = GetComponent<ShopProducts>();
		
		// The copy is made once, so base prices stay intact while sp.upgrades prices are
		// overwritten.
		if(upgradesTemp == null){
			upgradesTemp = new Product[sp.upgrades.Length];
			for(int i=0; i< sp.upgrades.Length;i++){
				upgradesTemp[i] = new Product();
				Product.CopyProduct(upgradesTemp[i],sp.upgrades[i]);
				
			}	
		}
		UpdatePrices();
	}
	public void itemsSwitch()
	{
		items.SetActive(true);
		upgrades.SetActive(false);
		shopBG.sprite = itemsSprite;
	}
	public void upgradesSwitch()
	{
		items.SetActive(false);
		upgrades.SetActive(true);
		shopBG.sprite = upgradesSprite;
	}
	public void BundleSwitch(bool show){
		BundleObj.SetActive(show);
		BundleBtn.SetActive(!show);
	}
	
	public void UpdatePrices(){
		for(int i = 0; i< sp.upgrades.Length; i++){
			// Row 0 is knife damage; row i maps to magazineLevels[i-1]. A base of 100 at level 3
			// gives 300, and level 0 gives 0. At sp.maxLevels or above the label reads "Max
			// Levels" and the price stays unchanged.
			if(i == 0){
				if(PlayerProfile.instance.knifeDamageLevel < sp.maxLevels){
					sp.upgrades[i].productPrice = upgradesTemp[i].productPrice * (PlayerProfile.instance.knifeDamageLevel);
					upgradesPrice[i].text = ""+ sp.upgrades[i].productPrice;
				}else{
					upgradesPrice[i].text = "Max Levels";
				}
			}else{
				if(PlayerProfile.instance.magazineLevels[i-1] < sp.maxLevels){
					sp.upgrades[i].productPrice = (upgradesTemp[i].productPrice * PlayerProfile.instance.magazineLevels[i-1]);
					upgradesPrice[i].text =  "" + sp.upgrades[i].productPrice;
				}else{
					upgradesPrice[i].text = "Max Levels";
				}
			}
		}
	}
}
