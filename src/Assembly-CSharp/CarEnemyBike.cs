/*
 * A CarBase subclass for a bike enemy whose overrides for view creation, level start, part and
 * driver checks, hit handling and HP checks all have empty bodies. It keeps inspector-set hit
 * effect and offset data, plus a stack meant for pooling hit effects.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CarEnemyBike : CarBase {
	[SerializeField]
	private ParticlesPoolObject _hitFxLink;
	[SerializeField]
	private List<Vector3> bikesLocalOffset;

	/// <summary>
	/// Stack type for pooling particle objects; no code here assigns it.
	/// </summary>
	private Stack<ParticlesPoolObject> _hitFxPool;

	public override void CreateCarView(List<CarViewBase> viewLinks, CarHealth cfg) { }

	public override void OnLevelStarted(float delay = 0f, bool firstCar = false) { }

	private void MoveCarOffsetToDefaultPos(Action onComplete, Action onStart, float delay = 0f) { }

	public override void CheckPart(Vector3 pos, GunType gType, ShootListener listener) { }

	/// <summary>
	/// Returns default, which is 0f for any gun type.
	/// </summary>
	private float PlayerDamage(GunType gType) { return default; }

	public override void CheckDriver(Vector3 pos, GunType gType, ShootListener driverListener) { }

	private void DropPart(CarParts cfg) { }

	public override void EnemyHitted(ShootHitType type, Vector3 pos, ShootListener listener, GunType gType, bool target) { }

	private void OnDriverHit(Vector3 pos, GunType gType, ShootListener driver) { }

	private void OnTargetHit(Vector3 point, bool target, GunType gType, ShootListener listener) { }

	private void PlayHitFx(ShootListener listener, Vector3 point) { }

	public override void CheckCarHp() { }

	public CarEnemyBike() { }
}
