/// <summary>
/// Enum with no named members, so its default is zero.
/// </summary>
public enum BaseState
{
}
