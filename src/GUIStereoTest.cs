/*
 * Holds stereo controllers alongside arrays of toggles and sliders, with four handlers that each
 * take an index, for UI events to call.
 */
using UnityEngine;

public class GUIStereoTest : MonoBehaviour {
  public StereoController[] stereoControllers;
  public UnityEngine.UI.Toggle[] DirectRender;
  public UnityEngine.UI.Toggle[] KeepUpdated;
  public UnityEngine.UI.Slider[] MatchMonoFOV;
  public UnityEngine.UI.Slider[] MatchByZoom;

  public void DirectRenderToggle(int index) {
  }

  public void KeepStereoUpdatedToggle(int index) {
  }

  public void MatchMonoFOVSlider(int index) {
  }

  public void MatchByZoomSlider(int index) {
  }
}
