/// <summary>
/// Static integer shared across the game, zero until assigned.
/// </summary>
public static class VehicleDecorsData
{
	public static int globalAmount;
}
