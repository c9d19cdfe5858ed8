/// <summary>
/// Holds only a nested enum of two materials, Default and Blood.
/// </summary>
public class CharacterOutfitSaveData
{
	public enum MaterialTypes
	{
		Default,
		Blood
	}
}
