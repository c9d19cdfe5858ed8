/// <summary>
/// Enum with no named members, so its fields default to zero.
/// </summary>
public enum CarDecorType
{
}
