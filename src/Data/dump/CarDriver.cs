/*
 * Serializable driver settings for type, health, shot cooldown and damage, with Health and
 * MaxShotCd reading currentHealth and shootCd.
 */
using System;

[Serializable]
public class CarDriverConfig
{
	public AnimationType driverType;

	public float fullHealth;

	public float currentHealth;

	public float shootCd;

	public float shootDamage;

	public bool OnBase;

	public bool IsDead
	{
		get
		{
			return false;
		}
	}

	public bool IsDroped { get; private set; }

	public float Health => currentHealth;

	public float MaxShotCd => shootCd;
}
