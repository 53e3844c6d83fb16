// Stand-in for the Google VR kit's gaze pointer input module (not the kit): its settings only.
using UnityEngine;

public class GvrPointerInputModule1 : MonoBehaviour {
	public bool vrModeOnly;
	public bool placeCursor;
	public bool showCursor = true;
	public GameObject cursor;
	public bool scaleCursorSize = true;
	public float clickTime = 0.1f;
	public float cursorTime;
}
