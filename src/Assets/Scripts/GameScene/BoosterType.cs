/// <summary>
/// Booster kinds; None has value zero and is never available.
/// </summary>
public enum BoosterType
{
	None,
	Armor,
	Health,
	Vehicle,
	Money,
	Gun
}
