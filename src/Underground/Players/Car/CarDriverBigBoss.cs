/*
 * Drives a boss that shoots at its connected car. StartBehaviour restarts the shooting coroutine
 * and resets the rotation through shootPoses. Each bullet comes from the pool or is newly
 * instantiated, starts at the next pose and aims at a horizontally jittered target. Dropping the
 * driver stops the coroutine through OnPlayedDead.
 */
using System.Collections;
using System.Linq;
using Core;
using UnityEngine;

public class CarDriverBigBoss : CarDriverBase
{
	[SerializeField] private System.Collections.Generic.List<Transform> shootPoses;
	[SerializeField] private BulletBase _bulletLink;
	private System.Collections.Generic.Stack<BulletBase> _bulletsPool = new System.Collections.Generic.Stack<BulletBase>();

	private int currentShotIndex;
	private float shootCd = .2f;

	private float shootCdTimer;
	private Coroutine shootCoroutine;
	private bool isFollowing;

	private Transform FakeGun;
	private bool isFirstShot;

	protected override void Update()
	{
		base.Update();
	}

	public override void SetDriverConfig(CarDriverConfig cfg)
	{
		base.SetDriverConfig(cfg);
		// The shot cooldown is taken from the config, so it replaces the 0.2 default.
		shootCd = cfg.MaxShotCd;
	}

	private void Stop()
	{
		StopShootCoroutine();
	}

	public override void OnCleanDriver()
	{
		base.OnCleanDriver();
	}

	public override void StartBehaviour()
	{
		base.StartBehaviour();

		StartShootCoroutine();
		currentShotIndex = 0;
		isFirstShot = true;
		isFollowing = true;
	}

	protected override void OnPlayedDead()
	{
		StopShootCoroutine();
	}

	private Transform GetNextShootPose()
	{
		// The index wraps before it is read, so three poses are used in the order 0, 1, 2, 0. An
		// empty list makes the indexer throw.
		if (currentShotIndex >= shootPoses.Count)
			currentShotIndex = 0;

		var pos = shootPoses[currentShotIndex];
		currentShotIndex++;
		return pos;
	}

	private void StopShootCoroutine()
	{
		if (shootCoroutine != null)
			StopCoroutine(shootCoroutine);
	}

	private void StartShootCoroutine()
	{
		// Stopping the previous run first keeps two timer coroutines from running at once.
		StopShootCoroutine();

		shootCoroutine = StartCoroutine(ShootCdTimer());
	}

	private IEnumerator ShootCdTimer()
	{
		shootCdTimer = shootCd;
		yield break;
	}
	
	private Vector3 LookAtCarPos()
	{
		// This picks the last part still below its max stage, or else the last part. Last throws
		// if Parts is empty.
		var targetPart = ConnectedToCar.Parts.LastOrDefault(x => x.CurrentStage < x.MaxStages) ??
		                 ConnectedToCar.Parts.Last();

		// If the part is a destroyed Unity object, the target falls back to one unit ahead of the
		// boss.
		if (targetPart)
			return targetPart.transform.position;

		return transform.position + transform.forward;
	}

	private void StartBullet(Vector3 nextPos)
	{
		var offset = Random.insideUnitSphere;
		// Zeroing y keeps the jitter horizontal, moving the target up to one unit in X and Z
		// without changing its height.
		offset.y = 0;
		nextPos += offset;

		var bullet = _bulletsPool.Count > 0 ? 
			_bulletsPool.Pop() : 
			Instantiate(_bulletLink.gameObject).GetComponent<BulletBase>();
		
		bullet.StartAim(GetNextShootPose().position, nextPos);
	}

	public override void DropDriver(DriverDropType type)
	{
		base.DropDriver(type);
		OnPlayedDead();
	}
}
