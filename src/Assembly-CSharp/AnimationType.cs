/// <summary>
/// Four animation roles, valued from 0 for Driver to 3 for BigBoss.
/// </summary>
public enum AnimationType
{
	Driver,
	Shooter,
	RoofJumper,
	BigBoss
}
