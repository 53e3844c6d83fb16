// Stand-in for the first-person shooter kit's FPSRigidBodyWalker (not the kit): the walker's stance,
// and the walk: it moves the player's CharacterController along the camera's facing on the ground,
// at a walk or, while InputControl sprints, a run speed.
using UnityEngine;

public class FPSRigidBodyWalker : MonoBehaviour {
	public bool crouched;
	public float walkSpeed = 4f;
	public float sprintSpeed = 8f;

	void Update () {
		InputControl input = GetComponent<InputControl>();
		if (input.moveY == 0f)
			return;
		Vector3 facing = Camera.main.transform.forward;
		facing.y = 0f;
		GetComponent<CharacterController>().SimpleMove(facing.normalized * input.moveY * (input.sprint ? sprintSpeed : walkSpeed));
	}
}
