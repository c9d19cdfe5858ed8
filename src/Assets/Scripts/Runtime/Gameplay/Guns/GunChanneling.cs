/// <summary>
/// Gun subclass that keeps every GunBase behaviour unchanged.
/// </summary>
public class GunChanneling : GunBase
{
}
