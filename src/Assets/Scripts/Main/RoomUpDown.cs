/// <summary>
/// Static boolean flag shared across the game, false by default.
/// </summary>
public static class RoomUpDown
{
	public static bool check;
}
