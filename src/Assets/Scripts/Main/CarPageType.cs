/// <summary>
/// Car page kinds, numbered from 0 for WorkShop to 5 for Special.
/// </summary>
public enum CarPageType
{
	WorkShop,
	Simple,
	Lamps,
	Grille,
	Roof,
	Special
}
