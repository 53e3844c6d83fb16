using UnityEngine;

/// <summary>
/// Switches the character's Animator to one animation at a time; ignored while locked.
/// </summary>
public class AnimationController : MonoBehaviour {
	public bool locked;
	Animator animator;

	void Awake () {
		animator = GetComponentInChildren<Animator>();
	}

	public void UpdateAnimation (AnimationType type) {
		if (locked)
			return;
		foreach (AnimationType t in System.Enum.GetValues(typeof(AnimationType))) {
			animator.SetBool(t.ToString(), t == type);
		}
	}
}
