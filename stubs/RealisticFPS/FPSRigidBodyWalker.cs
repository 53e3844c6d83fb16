// Stand-in for the first-person shooter kit's FPSRigidBodyWalker (not the kit): the walker's stance.
using UnityEngine;

public class FPSRigidBodyWalker : MonoBehaviour {
	public bool crouched;
}
