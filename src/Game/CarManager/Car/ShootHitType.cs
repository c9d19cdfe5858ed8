/// <summary>
/// Three hit kinds; Normal is the default value 0.
/// </summary>
public enum ShootHitType
{
	Normal,
	Driver,
	Part
}
