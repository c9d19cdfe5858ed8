/// <summary>
/// Screen identifiers; only None is defined.
/// </summary>
public enum ScreenId
{
	None
}
