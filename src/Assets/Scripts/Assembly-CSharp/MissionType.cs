/// <summary>
/// Three mission kinds, which GetHintValueByType maps to hint values.
/// </summary>
public enum MissionType
{
    Car,
    Driver,
    Booster
}
