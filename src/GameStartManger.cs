using UnityEngine;
using UnityEngine.UI;
using Galbenex;

/// <summary>
/// script to start mission from menu after simulation
/// </summary>
public class GameStartManger : MonoBehaviour {
	public Animator anim;
	public GameObject menu ;
	public GameObject gamePlay  ;
	public Camera playerCamera;

	void Awake () {
		// With no saved SFX setting the sound plays by default; otherwise only when the setting is
		// 1.
		if(PlayerPrefs.HasKey ("SFX")) {
			if(GetComponent<AudioSource> () &&
				PlayerPrefs.GetInt ("SFX")== 1){
				GetComponent<AudioSource> ().Play ();
			}
		} else {
			if(GetComponent<AudioSource> ()){
				GetComponent<AudioSource> ().Play ();
			}
		}
	}

	//opening eye animation has completed here
	//called by animation event
	//starts access control animation
	public void eyeSimulationEnded () {
		// Hands over from this object's eye-opening Animator to the access-control animation.
		GetComponent<Animator>().enabled = false;
		anim.enabled = true;
	}

	//stand up animation ended
	//called by animation event
	//starts game play
	public void standupEnded () {
		gamePlay.SetActive (true);
		LevelControl.instance.GameStatusChange(GameStatus.Playing);
		playerCamera.farClipPlane = 750f;
		GHQCommunication.instance.UnLockControls();
		menu.SetActive(false);

		// Disables this intro object once gameplay has started.
		gameObject.SetActive (false);
	}

	//sniper intro for first level ended
	//unlocking controls and initialzing starting of game
	public void sniperShowEnded () {
		GHQCommunication.instance.UnLockControls();
		LevelControl.instance.GameStatusChange(GameStatus.Playing);
		GHQCommunication.instance.UnLockControls();
		gameObject.SetActive(false);
	}
}
