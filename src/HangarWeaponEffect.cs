/*
 * Highlights the weapon chosen in the WeaponSelectionHangar carousel. Start switches every
 * material of the five weapon groups to outlineShader with a zero-width cyan outline. Each frame,
 * Update compares the hangar's weaponSwitchIndex with each weaponsIndex entry. It scales the
 * matching weapon toward 1.3 times its base scale and gives it an outline, and it returns the
 * others to base scale with no outline.
 */
using UnityEngine;

public class HangarWeaponEffect : MonoBehaviour {

	public Shader outlineShader;
	public GameObject[] AK47_mat;
	public GameObject[] Sniper_mat;
	public GameObject[] M4_mat;
	public GameObject[] MP5_mat;
	public GameObject[] KNIFE_mat;

	WeaponSelectionHangar wsh;
	int lastIndex = -1;

	void Start () {
		wsh = GetComponent<WeaponSelectionHangar>();
		ChangeShader (Sniper_mat,outlineShader);
		ChangeShader (AK47_mat,outlineShader);
		ChangeShader (M4_mat,outlineShader);
		ChangeShader (MP5_mat,outlineShader);
		ChangeShader (KNIFE_mat,outlineShader);
		ChangeOutlineColor (Sniper_mat,Color.cyan,0f);
		ChangeOutlineColor (KNIFE_mat,Color.cyan,0f);
		ChangeOutlineColor (AK47_mat,Color.cyan,0f);
		ChangeOutlineColor (M4_mat,Color.cyan,0f);
		ChangeOutlineColor (MP5_mat,Color.cyan,0f);

	}

	void Update () {
		// Nothing runs until the hangar component and its playerWeapons are both present.
		if(!wsh || !wsh.playerWeapons)
			return;
		//apply effect to the selected weapon in carousel
		for(int i=0; i<wsh.weaponsIndex.Length ; i++) {
			if(wsh.weaponSwitchIndex == wsh.weaponsIndex[i]) {
				// The selected weapon gets outline width 0.03, which Colorize multiplies by ten
				// for the M4.
				Colorize(i,Color.cyan,3.0f*0.01f);
				try{
				// Errors from the scaling, such as an index beyond weaponObjs or weaponsScale, are
				// swallowed so the loop goes on.
				wsh.weaponObjs[i].transform.localScale = Vector3.Lerp(wsh.weaponObjs[i].transform.localScale,  wsh.weaponsScale[i]*1.3f, Time.deltaTime * 2);
				}catch{}
			}  else {
				Colorize(i,Color.black,0.0f);
				try{
				   wsh.weaponObjs[i].transform.localScale = Vector3.Lerp(wsh.weaponObjs[i].transform.localScale,   wsh.weaponsScale[i], Time.deltaTime * 2);
				}catch{}
			}
		}
	}
	
	void ChangeShader (GameObject[] mats,Shader shader) {
		foreach(GameObject mat in mats) {
			Renderer rnd = mat.GetComponent<Renderer>();
			// Renderer.materials returns per-renderer material instances, so only these objects
			// change.
			foreach(Material matt in rnd.materials) {
				matt.shader=shader;
			}
		}
	}

	void ChangeOutlineColor (GameObject[] mats,Color color,float outline = 0.03f) {
		foreach(GameObject mat in mats) {
			Renderer rnd = mat.GetComponent<Renderer>();
			foreach(Material matt in rnd.materials) {
				// outlineShader must expose the _OutlineColor and _Outline properties.
				matt.SetColor("_OutlineColor",color);
				matt.SetFloat("_Outline",outline);				
			}
		}
	}

	void Colorize (int index,Color color,float width = 0.0f) {
		// A call is skipped only when it repeats the index of the call just before it.
		if(index == lastIndex)
			return;
		lastIndex = index;
		// Carousel positions map to 0 knife, 1 AK47, 2 M4, 3 MP5 and 4 sniper; other indexes
		// change nothing.
		switch (index){
		case 0:
			ChangeOutlineColor (KNIFE_mat,color,width);
			break;
		case 1:
			ChangeOutlineColor (AK47_mat,color,width);
			break;
		case 2:
			ChangeOutlineColor (M4_mat,color,width*10);
			break;
		case 3:
			ChangeOutlineColor (MP5_mat,color,width);
			break;
		case 4:
			ChangeOutlineColor (Sniper_mat,color,width);
			break;
		default : break;
		}

	}
}
