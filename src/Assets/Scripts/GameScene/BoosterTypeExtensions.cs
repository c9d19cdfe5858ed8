/// <summary>
/// Checks on booster types. Only Gun counts as a gun booster. For availability, None is never
/// available, Health only while the player's HP is not full, and every other type always.
/// </summary>
public static class BoosterTypeExtensions
{
	public static bool IsGunBooster(this BoosterType type)
	{
		return type == BoosterType.Gun;
	}

	public static bool CheckBoosterAvailable(this BoosterType type)
	{
		switch (type)
		{
			case BoosterType.None:
				return false;
			case BoosterType.Health:
				return !PlayerManager.Instance.CurrentData.IsHPFull();
			default:
				return true;
		}
	}
}
