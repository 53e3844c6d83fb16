/*
 * Eases this transform toward a target, turning to face it and moving toward its position plus
 * camOffset.
 */
using UnityEngine;

public class RotationLerp : MonoBehaviour {
	
	public float turnSpeed { get; set; }
	public Vector3 camOffset{ get; set; }
	public float targetMoveSpeed{ get; set; }

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void lookTarget(Transform _lookTarget){
		Quaternion targetRotation = Quaternion.LookRotation(_lookTarget.position - transform.position);
		// turnSpeed and targetMoveSpeed are fractions per call, clamped to 0..1: 0 holds still and
		// 1 snaps to the target.
		transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, turnSpeed);
		
		transform.position = Vector3.Lerp (transform.position,_lookTarget.position + camOffset,targetMoveSpeed);
	}
}
