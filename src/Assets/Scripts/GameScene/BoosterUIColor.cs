/*
 * Serializable entry that holds only a booster type.
 */
using System;

[Serializable]
public class BoosterUIColor
{
	public BoosterType Type;
}
