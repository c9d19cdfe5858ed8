/*
 * Damages the part state whose height range holds y, ends included, taking the first match if
 * ranges overlap; a y outside every range does nothing.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class PartsAgregator
{
	public List<PartState> states = new List<PartState>();

	public PartState FindState(float y)
	{
		return states.Find(x => x.range.x <= y && x.range.y >= y);
	}

	public void CheckState(float damage, float y)
	{
		FindState(y)?.DamageState(damage, PartType.Destroyed);
	}
}
