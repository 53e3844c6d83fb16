/*
 * Keeps this object at its parent's origin by zeroing its local position every frame. It also
 * holds a GvrEye reference and code that re-enables the eye when zoom input disagrees with its
 * enabled state.
 */
using UnityEngine;
using System.Collections;

public class ResetTransform : MonoBehaviour {

	GvrEye cardboardEye;
	
	void Starts() {
		cardboardEye = this.GetComponent<GvrEye>();
	}
	
	void Updates () {
		
		if(Camera.main.GetComponent<CameraKick>().FPSPlayerComponent.InputComponent.zoomHold != cardboardEye.enabled ||
			Camera.main.GetComponent<CameraKick>().FPSPlayerComponent.InputComponent.zoomHoldAuto != cardboardEye.enabled ){
			
			cardboardEye.enabled = true;
			print("ResetEye");
			
			}
	}
	
	/// <summary>
	/// LateUpdate runs after Update, so any movement made during the frame is undone before
	/// rendering.
	/// </summary>
	void LateUpdate(){
		this.transform.localPosition = Vector3.zero;
	}
	
	// wait till end of a frame and reset the eye's local position
	IEnumerator ResetEye(){
		yield return new WaitForEndOfFrame();
		StopCoroutine(ResetEye());
		cardboardEye.enabled = false;
		transform.localPosition = Vector3.zero;
	}
}
