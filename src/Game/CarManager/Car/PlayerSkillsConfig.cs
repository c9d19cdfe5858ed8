using System.Collections.Generic;

public class PlayerSkillsConfig : MonoBehaviourSingleton<PlayerSkillsConfig>
{
	// skill level -> light pierce hits parts behind the first one
	public Dictionary<int, bool> lightPierceAdditionalDamageChance = new Dictionary<int, bool>
	{
		{ 0, false }, { 1, true }, { 2, true }
	};

	// index of the pierced part -> chance
	public Dictionary<int, float> lightPierceChance = new Dictionary<int, float>
	{
		{ 1, 0.5f }, { 2, 0.25f }
	};
}
