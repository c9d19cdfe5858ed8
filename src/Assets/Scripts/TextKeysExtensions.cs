/// <summary>
/// String constant "armor", shared across scripts under the name Armor.
/// </summary>
public static class TextKeysExtensions
{
    public const string Armor = "armor";
}
