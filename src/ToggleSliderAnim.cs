using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Pointer handlers are present but empty, so presses on the slider trigger nothing here.
/// </summary>
public class ToggleSliderAnim : MonoBehaviour, IPointerUpHandler, IPointerDownHandler {


	private Slider slider;

	// Use this for initialization
	void Start () {
		slider = GetComponent<Slider>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnPointerUp (PointerEventData eventData) {
	}

	public void OnPointerDown (PointerEventData eventData) {
	}
}
