/*
 * Spins the object every frame around a local X, Y or Z axis. visualSlowSpeed is in turns per
 * second, so 0.5 gives 180 degrees per second.
 */
using UnityEngine;

public class Spin : MonoBehaviour {
	
	public enum DesiredAxis {	X,
								Y,
								Z };
	
	private Vector3 axis;
	public DesiredAxis desiredAxis = DesiredAxis.X;
	public float visualSlowSpeed = 0.5f;
	
	// Use this for initialization
	void Start () {
		// The axis is fixed once in Start, so changing desiredAxis later has no effect.
		axis = new Vector3(1f, 0, 0);
		switch(desiredAxis) {
			case DesiredAxis.Y :
				axis = new Vector3(0, 1f, 0);
				break;
			case DesiredAxis.Z :
				axis = new Vector3(0, 0, 1f);
				break;
		}
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate (axis * visualSlowSpeed * 360 * Time.deltaTime);
	}
}
