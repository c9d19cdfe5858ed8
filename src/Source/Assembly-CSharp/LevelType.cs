/// <summary>
/// Three level kinds; Level is the default value 0.
/// </summary>
public enum LevelType
{
    Level,
    Finish,
    World
}
