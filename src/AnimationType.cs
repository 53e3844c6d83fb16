/// <summary>
/// The animations a character's AnimationController switches between.
/// </summary>
public enum AnimationType {
	idle,
	walk,
	run,
	fire,
	reload
}
