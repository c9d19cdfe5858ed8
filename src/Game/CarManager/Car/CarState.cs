/// <summary>
/// Car states: full, first, last or unlock.
/// </summary>
public enum CarState
{
	Full,
	First,
	Last,
	Unlock
}
