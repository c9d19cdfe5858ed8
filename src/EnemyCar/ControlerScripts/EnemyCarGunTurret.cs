/*
 * Drives an enemy car's gun turret: it fires bullets from a rotating set of muzzle points on a
 * repeating cooldown. The gun transform and muzzle list come from whichever car view is attached,
 * with boss views handled separately. StartBehaviour reads bullet pool and cooldown from Settings
 * and starts the cycle. Each cooldown end restarts the cycle until StopBehaviour or player death
 * stops it. Bullets come from the pool when it has any and are instantiated otherwise.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class EnemyCarGunTurret : EnemyCarGunBase
{
	[SerializeField] private Transform fakeGun;
	[SerializeField] private List<Transform> shootPoses;
	[SerializeField] private BulletBase _bulletLink;

	private Stack<BulletBase> _bulletsPool;
	private int currentShotIndex;
	private float shootCd;
	private float shootCdTimer;

	private Coroutine shootCoroutine;
	private bool isFirstShot = true;
	private bool isFollowing = false;

	/// <summary>
	/// Runs every frame to keep the visual gun inside a box in its parent's space: x in [-0.09,
	/// 0.09] and z in [-0.51, 0.28], with y left free.
	/// </summary>
	private void Update() =>
		fakeGun.localPosition = new Vector3(
			Mathf.Clamp(fakeGun.localPosition.x, -0.09f, 0.09f),
			fakeGun.localPosition.y,
			Mathf.Clamp(fakeGun.localPosition.z, -0.51f, 0.28f));

	public override void OnCarCreated(CarViewBase view)
	{
		base.OnCarCreated(view);


		if (view is BossOneCarView)
		{
			BossOneCarView bossView = view as BossOneCarView;
			fakeGun = bossView.Gun;
			shootPoses = bossView.ShootPoses;
			// isFollowing is never reset in this class, so EnterOfShoot runs at most once per
			// turret even if views are attached again.
			if (isFollowing) return;
			bossView.EnterOfShoot();
			isFollowing = true;
		}
		else if (view is Boss2CarView)
		{
			Boss2CarView bossView = view as Boss2CarView;
			fakeGun = bossView.Gun;
			shootPoses = bossView.ShootPoses;
			if (isFollowing) return;
			bossView.EnterOfShoot();
			isFollowing = true;
		}
		else
		{
			EnemyCarViewBase enemyView = view as EnemyCarViewBase;
			fakeGun = enemyView.Gun;
			shootPoses = enemyView.ShootPoses;
		}
	}

	/// <summary>
	/// Drops the view-owned references so a detached turret holds nothing from the old view;
	/// StartBehaviour or OnCarCreated must run again before firing.
	/// </summary>
	public override void CleanCarView()
	{
		base.CleanCarView();

		fakeGun = null;
		shootPoses = null;
	}


	public override void StartBehaviour()
	{
		// Bails out when no enemy views exist or none is alive, leaving any running cycle
		// untouched.
		if (EnemyCarViewController.Instance.Views.Count == 0 || !AnyOneIsAlive()) return;

		// The do/while(false) block lets the boss cases leave early with break.
		do
		{
			if (view is BossOneCarView)
			{
				BossOneCarView bossView = view as BossOneCarView;
				fakeGun = bossView.Gun;
				shootPoses = bossView.ShootPoses;
				break;
			}
			if (view is Boss2CarView)
			{
				Boss2CarView bossView = view as Boss2CarView;
				fakeGun = bossView.Gun;
				shootPoses = bossView.ShootPoses;
				break;
			}

			EnemyCarViewBase enemyView = view as EnemyCarViewBase;
			fakeGun = enemyView.Gun;
			shootPoses = enemyView.ShootPoses;
		} while (false);

		currentShotIndex = 0;

		// Falls back to default settings so the pool and cooldown reads below always have a
		// source.
		if (Settings == null)
			Settings = new DefaultEnemyCarGunSettings();

		_bulletsPool = Settings.BulletsPool;
		shootCd = Settings.ShootCd;

		StartShootCoroutine();
	}

	public override void StopBehaviour()
		=> StopShootCoroutine();

	public override void OnPlayedDead()
	{
		base.OnPlayedDead();
		StopBehaviour();
	}

	/// <summary>
	/// Round-robin over shootPoses: with 3 poses the returned indices run 0, 1, 2, 0, 1.
	/// </summary>
	private Transform GetNextShootPose()
	{
		Transform pose = shootPoses[currentShotIndex];
		currentShotIndex++;

		if (currentShotIndex > shootPoses.Count - 1)
			currentShotIndex = 0;

		return pose;
	}


	private void StopShootCoroutine()
	{
		if (shootCoroutine != null)
		{
			StopCoroutine(shootCoroutine);
			shootCoroutine = null;
		}
	}

	/// <summary>
	/// Replaces any running cycle, starts a fresh cooldown timer, then fires one shot at once. Only
	/// the very first shot from index 0 goes through Delay. The shootCd value scales both the wait
	/// and the bullet's forward speed, and the car's velocity is added on top.
	/// </summary>
	private void StartShootCoroutine()
	{
		if (shootCoroutine != null)
			StopShootCoroutine();

		shootCoroutine = StartCoroutine(ShootCdTimer());

		if (currentShotIndex == 0)
		{
			if (isFirstShot)
				StartCoroutine(Delay(StartBullet, (shootPoses[currentShotIndex].forward.normalized * shootCd) + view.Rb.velocity));
			else
				StartBullet((shootPoses[currentShotIndex].forward.normalized * shootCd) + view.Rb.velocity);

			isFirstShot = false;
		}
		else
		{
			StartBullet((shootPoses[currentShotIndex].forward.normalized * shootCd) + view.Rb.velocity);
		}
	}

	private IEnumerator ShootCdTimer()
	{
		shootCdTimer = shootCd;

		// Counts down by frame time, so the wait follows game time.
		while (shootCdTimer > 0)
		{
			shootCdTimer -= Time.deltaTime;

			yield return null;
		}

		StartShootCoroutine(); // рекурсия для дальнейшей стрельбы
	}

	private void StartBullet(Vector3 nextPos)
	{
		if (EnemyCarViewController.Instance.Views.Count == 0 || !AnyOneIsAlive()) return;

		Transform pose = GetNextShootPose();
		BulletBase item = (_bulletsPool != null && _bulletsPool.Count != 0) ?
			_bulletsPool.Pop() :
			Instantiate(_bulletLink, pose.position, pose.rotation);

		item.gameObject.SetActive(false);
		// The bullet is kept inactive while target, direction and owner are set and it is moved,
		// then activated at the muzzle.
		item.SetTarget(target).SetDirection((pose.forward.normalized * shootCd) + view.Rb.velocity).ClaimBullet(view);
		item.transform.position = pose.position;

		item.gameObject.SetActive(true);
	}
}
