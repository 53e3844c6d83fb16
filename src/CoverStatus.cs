/// <summary>
/// An enemy's progress with its cover point: None, Busy on the way, Fire at the point, Safe behind it.
/// </summary>
public enum CoverStatus {
	None,
	Busy,
	Fire,
	Safe
}
