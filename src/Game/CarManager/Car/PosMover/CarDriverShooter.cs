/*
 * A driver that shoots toward the car on a repeating timer while its car's driver part is not
 * destroyed. StartBehaviour starts the timer loop, which restarts itself after each cycle; the
 * player's death or a driver drop stops it. Bullets come from a stack pool, and a bullet's Init
 * callback cleans it in BulletsController, removes it from _currentBullets and returns it to the
 * pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CarDriverShooter : CarDriverBase
{
	[SerializeField]
	private Transform shootPos;

	[SerializeField]
	private BulletBase _bulletLink;
	private Stack<BulletBase> _bulletsPool = new Stack<BulletBase>();

	[SerializeField]
	private Animator handsAnimator;
	[SerializeField]
	private Transform exhaustEffect;
	[SerializeField]
	private CarViewBase bodyLink;
	private List<BulletBase> _currentBullets = new List<BulletBase>();

	private float shootCdTimer = 1.5f;
    private Coroutine shootCoroutine;

	private bool isFirstShot;

	protected override void OnPlayedDead()
	{
		base.OnPlayedDead();

		StopShootCoroutine();
	}

	public override void StartBehaviour()
	{
		base.StartBehaviour();
		StartShootCoroutine();
	}

	private void PlayShootAnimation()
	{
		handsAnimator.Play("Shoot2", 1, 0.0f);
	}

	/// <summary>
	/// A new bullet is spawned at the driver, or a pooled one is moved there. Its up axis is
	/// pointed at toPos, and it joins _currentBullets and starts only 0.1 s later.
	/// </summary>
	private void StartBullet(Vector3 toPos)
	{
		BulletBase bullet;
		if (_bulletsPool.Count == 0)
		{
			bullet = Object.Instantiate(_bulletLink, transform.position, 
				Quaternion.identity, null);
			bullet.Init(d => 
				{
					d.transform.position = Vector3.zero;
                    PanelManager.Instance.Gameplay.Field.GetBehaviour<BulletsController>().CleanBullet(d);
					_currentBullets.Remove(d);
					_bulletsPool.Push(d);
				});
			
		}
		else
		{
			bullet = _bulletsPool.Pop();
			bullet.transform.position = transform.position;
		}
		bullet.transform.up = toPos - transform.position;
        LeanTween.delayedCall(0.1f, () =>
        {
            _currentBullets.Add(bullet);
            bullet.Starter();
        });
	}

    private void StopUsingGun()
    {
        StopShootCoroutine();
    }

    private void StopShootCoroutine()
    {
        if (shootCoroutine != null)
        {
            StopCoroutine(shootCoroutine);
            shootCoroutine = null;
        }
    }

    private void StartShootCoroutine()
    {
        StopShootCoroutine();
        shootCoroutine = StartCoroutine(ShootCdTimer());
    }

	/// <summary>
	/// Waits 0.3–0.8 s, then fires only if the car's driver part survives, with the shot leaving
	/// 0.17 s after the animation starts. The cycle re-arms through StartShootCoroutine even when
	/// no shot fires, so shootCoroutine always holds the newest run and a single stop ends the
	/// loop.
	/// </summary>
	private IEnumerator ShootCdTimer()
	{
		
		yield return new WaitForSeconds(Random.Range(0.3f, 0.8f));
        if (bodyLink.driverPart.type != PartType.Destroyed)
        {
            PlayShootAnimation();
            LeanTween.delayedCall(0.17f, () =>
            {
                Ray2D ray = new Ray2D();
				Vector3 pos = exhaustEffect.position;
                ray.origin = pos;
                // Aim x is random in [-2, 2] and divided by the local x scale, so a mirrored
                // driver (scale -1) mirrors its aim; y is the first car part's collider height.
                // The bullet targets the point 10 units along the ray the mitter returns.
                Vector3 dir = new Vector3(Random.Range(-2.0f, 2.0f), CarHealth.Instance.CarParts[0].colliderHeight, 0.0f);
				dir.x *= 1 / transform.localScale.x;
				dir = dir.normalized;
                ray.direction = dir;
                RandomGunMitter mitter = new RandomGunMitter();
                Ray hitResult = mitter.Hit(ray, pos, "Car");
                MinimalistCache cache = new MinimalistCache(mitter.CacheChanges);
                mitter.CacheChanges = cache;
                Vector3 hit = hitResult.origin + hitResult.direction * 10.0f;
                Debug.DrawLine(new Vector3(hitResult.origin.x, hitResult.origin.y, -1.0f),
                    new Vector3(hit.x, hit.y), Color.magenta);
                StartBullet(hit);
            });
        }
        StartShootCoroutine();
	}


    public override void DropDriver(DriverDropType type)
    {
        base.DropDriver(type);
       
        // A dropped driver stops shooting.
        StopUsingGun();
    }




}
