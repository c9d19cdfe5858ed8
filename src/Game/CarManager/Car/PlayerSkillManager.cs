/// <summary>
/// Singleton holding the light pierce skill level and a driver free flag.
/// </summary>
public class PlayerSkillManager : MonoBehaviourSingleton<PlayerSkillManager>
{
	public int lightPierce;

	public bool driverFree;
}
