/// <summary>
/// Holds the Direction enum naming forward and backward travel.
/// </summary>
public static class Trace
{
	public enum Direction
	{
		Forward,
		Backward
	}
}
