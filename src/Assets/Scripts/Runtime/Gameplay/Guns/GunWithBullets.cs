/*
 * Extends GunBase with serialized shoot-point transforms, a fire-effect prefab, a bullet prefab
 * and stacks for pooled effects and bullets; its shot-position lookups return null and its firing
 * and hit overrides have empty bodies.
 */
using System.Collections.Generic;
using UnityEngine;

public class GunWithBullets : GunBase
{
	[SerializeField]
	private List<Transform> shootPoses;

	[SerializeField]
	private ParticlesPoolObject _gunFireFXLink;

	[SerializeField]
	protected BulletBase _bulletLink;

	protected Stack<ParticlesPoolObject> _gunFxPool;

	protected Stack<BulletBase> _bulletsPool;

	private int currentShotIndex;

	public override Transform ShootPos()
	{
		return null;
	}

	protected virtual Transform GetNextShootPose()
	{
		return null;
	}

	protected void PlayGunFireFx()
	{
	}

	/// <summary>
	/// Callers may omit the last three arguments, which default to no listener, ShootHitType.Normal
	/// and false.
	/// </summary>
	public override void StartBullet(Vector3 toPos, ShootListener hittedListener = null, ShootHitType type = ShootHitType.Normal, bool target = false)
	{
	}

	protected override void OnBulletHit(ShootHitType type, Vector3 hitPos, ShootListener listener, GunType gType, bool target)
	{
	}
}
