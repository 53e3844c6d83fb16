// Stand-in for the Google VR kit's GvrEye (not the kit): one eye's camera, on or off.
using UnityEngine;

public class GvrEye : MonoBehaviour {
}
