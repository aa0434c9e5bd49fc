/// <summary>
/// A level's state: a test sees Paused after Escape and LevelCompleted at the last station.
/// </summary>
public enum Gamestate
{
	Active,
	Paused,
	LevelCompleted
}
