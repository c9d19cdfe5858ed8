/*
 * Per-gun settings: a stack of pooled bullets and a shoot cooldown of one second by default.
 */
using System.Collections.Generic;

public class DefaultEnemyCarGunSettings
{
	public Stack<BulletBase> BulletsPool = new Stack<BulletBase>();
	public float ShootCd = 1f;
}
