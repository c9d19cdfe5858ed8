/*
 * Shootable part that forwards its HP and each hit to the linked waitForDestroy listener.
 */
using UnityEngine;

public class ShootMoneyBoxListener : ShootCarPartListener
{
	public override float HitMPPart
	{
		get
		{
			return 1f;
		}
	}

	public override void SetListenerHP(float partHp)
	{
		this.CurrentHp = partHp;
		this.waitForDestroy.SetListenerHP(partHp);
	}

	public override void OnShotHitted(float damage)
	{
		// Small hits count as 1 unless they exceed remaining HP: with CurrentHp 5, damage 3 passes
		// 1 and damage 8 passes 8.
		base.OnShotHitted((this.CurrentHp < damage) ? damage : 1f);
		this.waitForDestroy.OnShotHitted((this.CurrentHp < damage) ? damage : 1f);
	}

	[SerializeField]
	private ShootListener waitForDestroy;
}
