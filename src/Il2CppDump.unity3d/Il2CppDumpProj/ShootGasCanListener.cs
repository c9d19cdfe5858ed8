/*
 * Gas-can variant of the car-part listener that overrides hit value, HP setup and hit handling,
 * and references another ShootListener through waitForDestroy.
 */
using UnityEngine;

public class ShootGasCanListener : ShootCarPartListener
{
	public override float HitMPPart
	{
		get
		{
			return default(float);
		}
	}

	public override void SetListenerHP(float partHp)
	{
	}

	public override void OnShotHitted(float damage)
	{
	}

	public ShootGasCanListener()
	{
	}

	[SerializeField]
	private ShootListener waitForDestroy;
}
