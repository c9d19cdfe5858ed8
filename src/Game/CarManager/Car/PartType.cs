/// <summary>
/// Two part states; Active is the default value 0.
/// </summary>
public enum PartType
{
	Active,
	Destroyed
}
