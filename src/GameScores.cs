/*
 * Tracks mission statistics (kills, headshots, hits, shots fired, load time) and a cash total that
 * persists in PlayerPrefs under "GameCash". Awake records the load time and restores cash.
 * UpdateFailed and UpdateComplete both fill their result panel from the same counters and add the
 * cash earned for the mission.
 */
using UnityEngine;
using UnityEngine.UI;
/*
	this script conatins object and method required to update score boards
 */

public class GameScores : MonoBehaviour {
	public static GameScores instance;
	[HideInInspector]
	public int kills;
	[HideInInspector]
	public int headshots;
	[HideInInspector]
	public int hits;
	[HideInInspector]
	public int fired;
	[HideInInspector]
	public float timeAtload;
	public Text FailedkillsText;
	public Text FailedheadshotsText;
	public Text FailedAccuracyText;
	public Text FailedTimeText;
	public Text FailedMissionText;
	public Text CompletekillsText;
	public Text CompleteheadshotsText;
	public Text CompleteAccuracyText;
	public Text CompletehTimeText;
	public Text CompleteMissionText;
	public Text PasueCashText;
	float Cash;
	string CashString="GameCash";

	[HideInInspector]
	public float cash {
		get
		{
			return this.Cash;
		}
		// Every assignment writes PlayerPrefs, saves to disk and refreshes the pause-screen cash
		// text.
		set{
			this.Cash = value;
			PlayerPrefs.SetFloat (CashString,this.Cash);
			PlayerPrefs.Save();
			PasueCashText.text = string.Empty + this.Cash;
		}
	}

	void OnEnable () {
		GameScores.instance = this;
	}

	void Awake () {
		timeAtload = Time.time;
		if(!PlayerPrefs.HasKey (CashString)){
			// A missing key is initialised through the property, which also writes the key.
			this.cash = 0;
		} else {
			this. cash = PlayerPrefs.GetFloat (CashString);
		}
		PasueCashText.text = string.Empty + this.Cash;
	}


	public void UpdateFailed(){
		float Accuracy = 0;
		if(fired > 0) {
			// Accuracy is a percentage, e.g. 30 hits from 40 shots gives 75; with no shots fired
			// it stays 0, so nothing is divided by zero.
			Accuracy = ((float)hits/(float)fired)*100;
		}
		FailedkillsText.text     = string.Empty + kills;
		FailedheadshotsText.text = string.Empty + headshots;
		FailedAccuracyText.text  = Accuracy.ToString("F2") + "%";
		FailedTimeText.text      = string.Empty + LevelControl.instance.GetTimeString(Time.time - timeAtload);
		// The mission label is "0" plus the scene index minus one, e.g. scene 3 shows "02".
		FailedMissionText.text   = "0"+ (Application.loadedLevel-1);

        // Earned cash is weighted by accuracy, e.g. 4 kills and 2 headshots at 50% give (200 +
        // 160) × 0.5 = 180, rounded up.
        float cashScore = kills * 50;
        cashScore += headshots * 80;
        cashScore *= Accuracy / 100;

        cash += Mathf.Ceil(cashScore);
    }

	/// <summary>
	/// Same calculation as UpdateFailed, written to the completion panel.
	/// </summary>
	public void UpdateComplete(){
		float Accuracy = 0;
		if(fired > 0) {
			Accuracy = ((float)hits/(float)fired)*100;
		}
		CompletekillsText.text     = string.Empty + kills;
		CompleteheadshotsText.text = string.Empty + headshots;
		CompleteAccuracyText.text  = Accuracy.ToString("F2") + "%";
		CompletehTimeText.text      = string.Empty + LevelControl.instance.GetTimeString(Time.time - timeAtload);
		CompleteMissionText.text   = "0"+ (Application.loadedLevel-1);

        float cashScore = kills * 50;
        cashScore += headshots * 80;
        cashScore *= Accuracy / 100;

        cash += Mathf.Ceil(cashScore);

    }
}
