/*
 * A GunWithBullets subclass, and the base of GunBombs, that holds a serialized blowFx particle
 * object, a stack of ParticlesPoolObject instances and a protected last-shot time. Its shot,
 * sound, hit, area-check and effect methods all run no code.
 */
using System.Collections.Generic;
using UnityEngine;

public class GunRocketLauncher : GunWithBullets
{
	[SerializeField]
	private ParticlesPoolObject blowFx;

	private Stack<ParticlesPoolObject> blowFxPool;

	protected float lastShotTime;

	public override void StartBullet(Vector3 toPos, ShootListener hittedListener = null, ShootHitType type = ShootHitType.Normal, bool target = false)
	{
	}

	public override void PlayBeforeShotSound()
	{
	}

	protected override void PlayBulletSound()
	{
	}

	protected override void OnBulletHit(ShootHitType type, Vector3 hitPos, ShootListener listener, GunType gType, bool target)
	{
	}

	private void CheckAround(Vector3 hitPos, ShootListener mainTarget)
	{
	}

	private void PlayBlowFx(Vector3 pos)
	{
	}
}
