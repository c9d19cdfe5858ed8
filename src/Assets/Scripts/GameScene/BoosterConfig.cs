/*
 * Serializable booster rule: a type and gun condition plus a maximum count.
 */
using System;

[Serializable]
public class BoosterConfig
{
	[Serializable]
	public class BoosterCondition
	{
		public BoosterType Type;

		public GunType Gun;
	}

	public BoosterCondition Condition;

	public int MaxCount;
}
