/*
 * Drives an intro cutscene through GotActive calls and timed Invokes. The first call switches from
 * the start camera to the chat camera. The next call plays the missile hit, drops the soldier,
 * sends the helicopter spinning, and two seconds later switches to the blast camera. HeliExplosion
 * throws off both rotors and, two seconds later, EndOfIntro starts a fade; six seconds after that
 * the cutscene ends.
 */
using UnityEngine;

public class StartScenceManager : MonoBehaviour {

	public GameObject StartCam, EnvCam, ChatCam, BlastCam, SkipButton;
	public GameObject Heli, TopHelix, BackHelix;
	public GameObject Soldier, GameStart, TailSmoke,explosion,FadeIn,StartAnimationCam;
	public AudioListener audioListener;
	public static StartScenceManager instance;
	/// <summary>
	/// The ending, blast and heliExplosion flags make their stages run only once, even if the
	/// triggers fire again.
	/// </summary>
	bool ending;
	bool blast;
	bool heliExplosion;

	public AudioSource [] aSources;
	public AudioClip menuMusic;
	public AudioClip missileHitSound;
	public AudioClip heliExplosionSound;
	/// <summary>
	/// The static instance is set on every enable, so it points to the most recently enabled
	/// manager.
	/// </summary>
	void OnEnable () {
		instance = this;			
	}
	void Awake(){
	}

	void Start () {
		PlaySound.PauseBgMusic ();
		OnAwakeSounds ();
	}

	void OnAwakeSounds () {
		if (MyAudioSettings.soundEffects == 1) {
			foreach (AudioSource source in aSources) {
				source.Play();
			}
		}
	}

	void NextCamera () {
		if (StartCam.activeInHierarchy) {
			if (GHQCommunication.instance) {
				GHQCommunication.instance.UpdateHeliInstructionQueue();
			}
			StartCam.SetActive (false);
			ChatCam.SetActive (true);
			EnvCam.SetActive (false);
			BlastCam.SetActive(false);
		} else {
			if (blast) {
				return;
			}
			blast = true;


			PlaySound.PlayClipAtPoint(missileHitSound, transform.position, 1f);
			// BlastCamera is called by name after 2 s, so renaming that method breaks this call.
			Invoke("BlastCamera" , 2f);
			ChatCam.GetComponent<SmoothFollow>().target = Heli.transform;
			ChatCam.GetComponent<SmoothFollow>().height = -2f;
			ChatCam.GetComponent<SmoothFollow>().distance = 20f;
			
			// Unparenting the soldier and enabling gravity and the collider lets physics throw the
			// body off the helicopter.
			Soldier.transform.parent = null;
			Soldier.GetComponent<Rigidbody>().useGravity 	= true;
			Soldier.GetComponent<CapsuleCollider>().enabled = true;
			Soldier.GetComponent<Rigidbody>().AddForce(Soldier.transform.forward * 100);
			Soldier.GetComponent<Animation>().Stop();
			
			BlastNow();
		}
	}

	void EndOfIntro() {
		if (ending) {
			return;
		}

		ending = true;

		Heli.GetComponent<Rigidbody>().isKinematic = false;
		Heli.GetComponent<Rigidbody>().useGravity = true;
		HeliExplosion();
		GameObject fade = Instantiate(FadeIn,new Vector3(0.5f,0.5f,0f),Quaternion.identity)as GameObject;
		fade.GetComponent<LevelLoadFade>().GetComponent<LevelLoadFade>().FadeAndLoadLevel(Color.black, 9f, false);
		Invoke ("StartNow", 6f);
	}
	public void StartNow() {
		CutsceneUIManager.instance.CutsceneEnded ();
	}

	void BlastNow() {
		
		Heli.GetComponent<s_Waypoints>().enabled 		= false;
		Heli.GetComponent<Rigidbody>().isKinematic 	= false;
		Heli.GetComponent<Rigidbody>().useGravity 		= true;
		Heli.GetComponent<Rigidbody>().AddRelativeTorque(new Vector3(0,5000,0));
		
		TailSmoke.SetActive(true);

		// Only swaps the clip on the first audio source; it does not start playback.
		aSources [0].clip = menuMusic;

	}


	/// <summary>
	/// The bool argument is ignored; every call advances the cutscene one step.
	/// </summary>
	public void GotActive(bool xyz) {
		NextCamera();
	}

	public void BlastCamera () {
		// Returns early if the blast camera is already active, so repeated Invokes do nothing.
		if (BlastCam.activeInHierarchy) {
			return;
		}
		GHQCommunication.instance.transform.parent.SendMessage("ShowInstruction","heli_fired",SendMessageOptions.DontRequireReceiver);
		ChatCam.SetActive (false);
		StartCam.SetActive (false);
		EnvCam.SetActive (false);
		BlastCam.SetActive (true);
	}
	public void HeliExplosion() {
		if (heliExplosion) {
			return;
		}
		heliExplosion = true;

		PlaySound.PlayClipAtPoint (heliExplosionSound, BlastCam.transform.position + new Vector3 (0, 0, 8), 1f);

		explosion.SetActive(true);
		// Each rotor gets a collider and a rigidbody and is unparented, so it falls on its own.
		// Its first child is hidden.
		TopHelix.AddComponent<BoxCollider>();
		TopHelix.AddComponent<Rigidbody>();
		TopHelix.transform.parent = null;
		TopHelix.transform.GetChild(0).gameObject.SetActive(false);
		
		BackHelix.AddComponent<BoxCollider>();
		BackHelix.AddComponent<Rigidbody>();
		BackHelix.transform.parent = null;
		BackHelix.transform.GetChild(0).gameObject.SetActive(false);
		Invoke("EndOfIntro",2);
		print ("Heli Explosion");
	}
}
