/*
 * Animates a radio-tuning readout. On enable it locks controls, sets the default game status and
 * starts a coroutine that raises startValue by speed every 0.01 s, showing it as "F2 MHz" and
 * filling the slider. At finalValue it advances the ground instruction queue and hides the parent.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class SwitchFrequency : MonoBehaviour {

	public Text txt;
	public Slider loading;
	public float startValue,finalValue,speed;
	public static SwitchFrequency instance;
	// Use this for initialization
	void OnEnable () {
		txt = GetComponent<Text> ();
		instance = this;
		InputControl.instance.lockControls = true;
		LevelControl.instance.GameStatusChange (GameStatus.defaultStatus);
		StartCoroutine (UpdateFrequency ());
	}

	IEnumerator UpdateFrequency() {
		while (startValue < finalValue) {
			startValue += speed;
			txt.text = startValue.ToString("F2") + " MHz";
			// For example, startValue 45 with finalValue 90 fills the slider halfway.
			loading.value = startValue / finalValue;
			yield return new WaitForSeconds(0.01f);
		}
		GHQCommunication.instance.UpdateGroundInstructionQueue ();
		transform.parent.gameObject.SetActive (false);
	}
}
