using UnityEngine;

/// <summary>
/// The level's shared objects, reached through instance.
/// </summary>
public class GameReferences : MonoBehaviour {
	public static GameReferences instance;
	public FPSPlayer fpsPlayer;
	public PlayerWeapons playerWeapons;
	public FPSRigidBodyWalker fpsRigidBodyWalker;
	public GameObject HangarObj;
	public GameObject joystickObj;
	public GameObject radarObj;
	public GameObject mapObj;

	void Awake () {
		instance = this;
	}
}
