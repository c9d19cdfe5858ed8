/*
 * Base gun whose serialized type is exposed read-only as type. ShootPos defaults to the gun's own
 * transform, and the other virtual members do nothing unless overridden.
 */
using UnityEngine;

public class GunBase : BaseMonoBehaviour
{
	[SerializeField]
	private GunType _type;

	public GunType type => _type;

	protected virtual void Update()
	{
	}

	public virtual Transform ShootPos()
	{
		return transform;
	}

	public virtual void StartBullet(Vector3 toPos, ShootListener hittedListener = null, ShootHitType type = ShootHitType.Normal, bool target = false)
	{
	}

	protected virtual void OnBulletHit(ShootHitType type, Vector3 hitPos, ShootListener listener, GunType gType, bool target)
	{
	}

	public virtual void PlayBeforeShotSound()
	{
	}

	protected virtual void PlayBulletSound()
	{
	}
}
