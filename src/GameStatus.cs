/// <summary>
/// The level's states; a new LevelControl starts in defaultStatus.
/// </summary>
public enum GameStatus {
	defaultStatus,
	Playing,
	Pause,
	Delay,
	Restart,
	Failed,
	Clear
}
