/*
 * Clears the shared move input each frame and shows the two joystick sprites only while touch
 * controls are on.
 */
using UnityEngine;

public class JoystickControlsNew : MonoBehaviour {
	
	public CNAbstractController MovementJoystick;
	
	private bool invertJoystick;
	private int level7index = 8;
	
	// Use this for initialization
	void Start () {
		// Only scene build index 8 sets invertJoystick.
		if(Application.loadedLevel == level7index)
		{
			invertJoystick = true;
		}
		else
		{
			invertJoystick = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
		if(!InputControl.instance || !PlayerControlsSwitch.instance)
			return;

		InputControl.instance.moveX = 0;
		InputControl.instance.moveY = 0;
	}

	void  LateUpdate (){

		if(!PlayerControlsSwitch.instance)
			return;

		// Needs two children with SpriteRenderers; LateUpdate applies the flag after this frame's
		// Updates.
		transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = PlayerControlsSwitch.instance.isTouchControls;
		transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = PlayerControlsSwitch.instance.isTouchControls;
	}
}
