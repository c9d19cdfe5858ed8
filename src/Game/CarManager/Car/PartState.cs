/*
 * Part hit points over a height range; damage that brings hp to zero or below switches the part to
 * the given destroyed type.
 */
using System;
using UnityEngine;

[Serializable]
public class PartState
{
	public PartType type;
	public float hp;
	public Vector2 range;

	public void DamageState(float damage, PartType destroyedType)
	{
		hp -= damage;
		if (hp <= 0.0f)
			type = destroyedType;
	}
}
