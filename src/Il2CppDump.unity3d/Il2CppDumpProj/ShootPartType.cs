/// <summary>
/// Shootable part kinds: part, gas can or money box.
/// </summary>
public enum ShootPartType
{
	Part,
	GasCan,
	MoneyBox
}
