/// <summary>
/// None is -1, so Desert, Forest and Snow take 0, 1 and 2.
/// </summary>
public enum LocationType
{
    None = -1,
    Desert,
    Forest,
    Snow
}
