/// <summary>
/// Subclass of CharacterSocketBase that adds no members of its own.
/// </summary>
public class CharacterSocketBaseGun : CharacterSocketBase
{
}
