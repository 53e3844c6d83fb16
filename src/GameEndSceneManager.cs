/*
 * Plays the end-of-mission cutscene through a fixed chain of calls. StartEndScene runs on Start:
 * it clears the enemies, swaps the music, hands audio to the scene camera, shows the "well_done"
 * instruction, locks input and sends the running soldier toward reachPoint. SoldierReached is
 * public and must be called from outside this class; it fades to black and schedules
 * ChangeToFollowMode 3 seconds later. That method swaps in the sitting soldier, aims the camera at
 * the helicopter, starts takeoff and schedules MissionEnd 5 seconds later, which marks the level
 * clear and locks it.
 */
using UnityEngine;
public class GameEndSceneManager : MonoBehaviour {
	public Camera playerCamera;
	public GameObject sceneCamera;
	public GameObject levelEnd;
	public GameObject radar;
	public GameObject Heli;
	public Animator Heli_Animator;
	public GameObject runningSoldier  ;
	public GameObject sittingSoldier  ;
	public Transform reachPoint;
	public Transform seeFromPoint;
	public GameObject fadeObj;
	public GameObject enemies;
	public AudioClip bgMusic;
	public AudioListener audioListener;
	public static GameEndSceneManager instance;

	void OnEnable () {
		instance = this;
	}

	void Start () {
		StartEndScene();
	}

	public void StartEndScene () {
		// The enemies object is destroyed after a 0.1 second delay, not immediately.
		Destroy(enemies,.1f);
		PlaySound.audioEffect.clip = bgMusic;
		PlaySound.audioEffect.pitch = 1.5f;
		PlaySound.audioEffect.volume = 0.1f;
		// The player listener is turned off before the scene camera's listener is turned on, so
		// only one of the two is active.
		audioListener.enabled = false;
		sceneCamera.GetComponent<AudioListener>().enabled = true;
		// DontRequireReceiver means nothing fails if no object up the hierarchy handles
		// ShowInstruction.
		GHQCommunication.instance.transform.parent.SendMessageUpwards ("ShowInstruction","well_done", SendMessageOptions.DontRequireReceiver);
		LevelControl.instance.GameStatusChange(GameStatus.defaultStatus);
		InputControl.instance.lockControls = true;
		Heli.SetActive (true);
		PlaySound.PlayEffect (Heli.GetComponent<AudioSource> (), Heli.GetComponent<AudioSource> ().clip, 2f ,true);
		radar.SetActive(false);
		levelEnd.SetActive(false);
		sittingSoldier.SetActive (false);
		runningSoldier.SetActive (true);
		sceneCamera.SetActive(true);
		// The running soldier needs a NavMeshAgent; its arrival is not detected here.
		runningSoldier.GetComponent<UnityEngine.AI.NavMeshAgent>().SetDestination (reachPoint.position);
		radar.SetActive (false);
	}
	
	public void SoldierReached  () {
		sceneCamera.GetComponent<GUILayer>().enabled = true;		
		GameObject fadeSceneObj = (GameObject)Instantiate(fadeObj,new Vector3(0.5f,0.5f,0), Quaternion.identity);
		// The 3 second Invoke gives the 2 second fade time to run before the scene switches.
		fadeSceneObj.GetComponent<LevelLoadFade>().FadeAndLoadLevel (Color.black,2f,false);
		Invoke ("ChangeToFollowMode",3F);
	}

	void ChangeToFollowMode () {
		sittingSoldier.SetActive (true);
		runningSoldier.SetActive (false);
		sceneCamera.GetComponent<GUILayer>().enabled = false;
		sceneCamera.transform.position = seeFromPoint.position;
		sceneCamera.transform.LookAt(Heli.transform.position);
		sceneCamera.GetComponent<SmoothFollow>().enabled = false;
		sceneCamera.GetComponent<SmoothLookAt>().enabled = true;
		// Both animator bools are set, so the helicopter leaves the landing state and enters
		// takeoff.
		Heli_Animator.SetBool ("land",false);
		Heli_Animator.SetBool ("takoff",true);
		GHQCommunication.instance.transform.parent.SendMessageUpwards ("ShowInstruction","coming_soon", SendMessageOptions.DontRequireReceiver);
		Invoke ("MissionEnd",5F);
	}

	public void HeliDown () {
		print ("HeliDown");
	}

	public void MissionEnd () {
		LevelControl.instance.GameStatusChange(GameStatus.Clear);
		LevelControl.instance.locked = true;
		Heli.GetComponent<AudioSource>().Stop();
	}
}
