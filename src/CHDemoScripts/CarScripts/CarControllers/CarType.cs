/// <summary>
/// Car kinds: car, bike and boss.
/// </summary>
public enum CarType
{
    Car,
    Bike,
    Boss
}
