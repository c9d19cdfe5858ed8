/// <summary>
/// Sound identifiers with one member, GunCdOver, whose value is 0.
/// </summary>
public enum Sound
{
    GunCdOver
}
