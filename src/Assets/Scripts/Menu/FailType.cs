/// <summary>
/// Ways a level fails; LevelFail's message arrays follow this order.
/// </summary>
public enum FailType
{
	TimeOut,
	Crashed,
	WrongStation
}
