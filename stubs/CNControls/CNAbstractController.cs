// Stand-in for the joystick kit's CNAbstractController (not the kit): an on-screen joystick.
using UnityEngine;

public class CNAbstractController : MonoBehaviour {
}
