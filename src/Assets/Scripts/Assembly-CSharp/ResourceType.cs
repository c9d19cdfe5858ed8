/// <summary>
/// A single resource kind, Money, with value zero.
/// </summary>
public enum ResourceType
{
    Money
}
