using UnityEngine;
using Galbenex;
using UnityEngine.UI;

public class GUIlevelManager : MonoBehaviour {
	//array of buttons for selecting the levels on main menu
	public GameObject[] levelButtons;
	//the sprite for unlocked level
	public Sprite[] unlocked;
	//the sprite for currently selected level
	public Sprite[] current;

	/// <summary>
	/// Level numbers are 1-based; levelOffset of -1 turns them into array indices, so level 1 uses
	/// levelButtons[0].
	/// </summary>
	public static int currLevel=1;
	//singalleton reference
	public static GUIlevelManager instance;
	//play button
	public Button play;
	//slider for progress of currently selected level( top right corner missions progress silder ).
	public Slider levelSlider;
	/// <summary>
	/// offset is required since the levels don't start from zero all the time
	/// it is needed to synchronize the array index to level number 
	/// </summary>
	private int levelOffset = -1;
	[HideInInspector]
	public int selectedLevelIndex = -1;
	/// <summary>
	///  controls how many levels are unlocked in the game
	///  ie. currenly playing level number ( all levels before that are already unlocked )
	/// </summary>
	private int unlockedLevels = -1;
	/// <summary>
	/// maxLevels is the limit of playable levels in the game
	/// since, next scenes to be loaded aren't levels
	/// </summary>
	private float maxLevels = 8;

	void Start()
	{
		instance = this;
		//unlocking levels
		if(PlayerPrefs.HasKey ("currentLevel")) {
			// The saved value is the last reached level, so one more level is unlocked than
			// stored.
			unlockedLevels = PlayerPrefs.GetInt ("currentLevel") + 1;
			print("unlocked levels: "+unlockedLevels);
		} else {
			unlockedLevels =1;
		}
        // Keeps at least level 1 and at most maxLevels unlocked so the loop never passes the
        // button arrays.
        unlockedLevels = (int)Mathf.Clamp(unlockedLevels,1, maxLevels);
				for(int i=1; i<=unlockedLevels; i++){
				unLockLevel(i);
			}
	}

	void Update () {
		//enable a play button only if there is a valid level selected
		play.interactable = (selectedLevelIndex != -1)? true:false;
	}		

	void unLockLevel(int index){
		levelButtons [index + levelOffset].GetComponent<Image>().sprite = unlocked [index + levelOffset];
		levelButtons [index + levelOffset].GetComponent<Button>().interactable = true;
	}

	public void selectLevel(int index){
		loadingScreen.towardMenu = false;
		print("cur level: " + currLevel+ "  " + index);
		// currLevel and the instruction flag are set even when the level is locked and the method
		// returns early.
		currLevel = index;
		instructionManager.showInstruction = true;
		if(index > unlockedLevels)
			return;
		// -1 means nothing is selected yet, so there is no previous button to restore to the
		// unlocked sprite.
		if(selectedLevelIndex == -1) {
			selectedLevelIndex = index;
			levelButtons[index+levelOffset].GetComponent<Image>().sprite = current[index+levelOffset];
		} else {
			levelButtons[selectedLevelIndex+levelOffset].GetComponent<Image>().sprite = unlocked[selectedLevelIndex+levelOffset];
			selectedLevelIndex = index;
			levelButtons[index+levelOffset].GetComponent<Image>().sprite = current[index+levelOffset];
		}
		loadSelectedLevel();
	}

	public void loadSelectedLevel(){
		print("load selected level : " + (selectedLevelIndex + 1));
		//its neccesary!!
		if(selectedLevelIndex == -1) return;
		
        // selectedLevelIndex holds a 1-based level number, so this loads the level after it.
        LevelController.instance.LoadEnvPlusLevel(selectedLevelIndex + 1);
	}
}
