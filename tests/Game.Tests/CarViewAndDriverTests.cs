/*
 * Tests for CarViewBase and the CarDriverBase family: dropping drivers when a car is destroyed,
 * hits to character slots, damage effects, hit and blow reactions, shooter firing, and roof
 * jumpers. Driver<T> builds each driver with its animator, renderer and rigidbody and links it to
 * a car, and Shooter and Jumper build on it. The nested subclasses exist only to expose protected
 * members to the tests.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static UnityEngine.UnityHost;
using static SceneObjects;

public class CarViewAndDriverTests
{
	public CarViewAndDriverTests()
	{
		Reset();
		PlayerPrefs.DeleteAll();
	}

	/// <summary>
	/// The GameObject stays inactive while the private references are set, so they are already in
	/// place when it is activated. Pass a null car to get a driver that is in no car's drivers
	/// list.
	/// </summary>
	internal static T Driver<T>(CarViewBase car, float hp = 100) where T : CarDriverBase
	{
		var go = new GameObject("Driver");
		go.SetActive(false);
		var d = go.AddComponent<T>();
		SetField(d, "_driverAnimator", go.AddComponent<Animator>());
		SetField(d, "characterSkinRenderer", go.AddComponent<SkinnedMeshRenderer>());
		SetField(d, "_rootBody", go.AddComponent<Rigidbody>());
		go.SetActive(true);
		d.SetDriverConfig(new CarDriverConfig { fullHealth = 100, currentHealth = hp });
		d.ConnectedToCar = car;
		car?.drivers.Add(d);
		return d;
	}

	/// <summary>
	/// Fixes full hp at 100, so a CurrentCarHP of 40 is a 0.4 share.
	/// </summary>
	private class HundredHpCar : CarViewBase
	{
		public override float FullCarHp => 100;
		public void Fx() => CheckFXDamage();
		public void Fire() => FireOnCarDamage(true);
	}

	/// <summary>
	/// Exposes OnDisable, so a driver with none of its references set can be disabled directly.
	/// </summary>
	private class BareDriver : CarDriverBase
	{
		public void Off() => OnDisable();
	}

	[Fact]
	public void DestroyCarDropsDriverOnce()
	{
		var car = Add<CarViewBase>("Car");
		var driver = Driver<CarDriverBase>(car);
		car.DestroyCar();
		Assert.True(car.IsCarDestroyed());
		Assert.Empty(car.drivers);
		Assert.False(driver.GetComponent<Animator>().enabled);
		// A driver added after the car is already destroyed must survive a second DestroyCar.
		// Drivers are dropped only on the first call.
		var late = Driver<CarDriverBase>(car);
		car.DestroyCar();
		Assert.Same(late, Assert.Single(car.drivers));
	}

	[Fact]
	public void HitSlotsHurtDrivers()
	{
		Add<GameController>("Game").playerCustomization = new PlayerCustomization();
		var car = Add<CarViewBase>("Car");
		var slots = new List<CarCharSlot> { Add<CarCharSlot>("A"), Add<CarCharSlot>("B") };
		SetField(car, "charSlots", slots);
		var hurt = Driver<CarDriverBase>(car, 50);
		Driver<CarDriverBase>(car);
		// Both slots are marked hit. The test expects the 50 hp driver to drop to 25 and remain in
		// the list, the full-hp driver to be removed, and the slot hit flags to be cleared.
		slots.ForEach(s => s.SetHit(true));
		car.CheckCarChars();
		Assert.Equal(25f, hurt.Health, 3);
		Assert.Same(hurt, Assert.Single(car.drivers));
		Assert.False(slots[0].IsHit);
	}

	[Fact]
	public void DamageFxAndEvent()
	{
		var car = Add<HundredHpCar>("Car");
		var smoke = Add<ParticleSystem>("Smoke");
		var sparks = Add<ParticleSystem>("Sparks");
		sparks.gameObject.SetActive(false);
		SetField(car, "smoke", smoke);
		SetField(car, "sparks", sparks);
		float share = -1;
		System.Action<bool, float> onDamaged = (bot, s) => share = s;
		CarViewBase.OnCarDamaged += onDamaged;
		// At 40 of 100 hp, smoke shows and OnCarDamaged reports a share of 0.4. At 20 hp smoke is
		// replaced by sparks.
		car.CurrentCarHP = 40;
		car.Fx();
		car.Fire();
		CarViewBase.OnCarDamaged -= onDamaged;
		Assert.True(smoke.gameObject.activeSelf);
		Assert.Equal(0.4f, share, 3);
		car.CurrentCarHP = 20;
		car.Fx();
		Assert.False(smoke.gameObject.activeSelf);
		Assert.True(sparks.gameObject.activeSelf);
	}

	[Fact]
	public void DriverHitBlowDropOutline()
	{
		var fx = Add<ParticleSystem>("HitFx");
		fx.gameObject.SetActive(false);
		var car = Add<CarViewBase>("Car");
		CarDriverBase d = Driver<CarDriverBase>(car);
		SetField(d, "_hitFxLink", fx.gameObject.AddComponent<ParticlesPoolObject>());
		// One step is run first so the driver's start-up runs before the hit.
		Step(0.1f);
		d.OnDriverHit(Vector3.one, false, 1, GunType.None);
		// The hit effect is the only particle system in the scene. The test expects it to be
		// playing at the hit point.
		var played = Assert.Single(UnityEngine.Object.FindObjectsOfType<ParticleSystem>());
		Assert.True(played.isPlaying);
		Assert.Equal(Vector3.one, played.transform.position);
		// The hitted flag is still set at 1.0 s and cleared by 1.2 s.
		Run(0.9f);
		Assert.True(Field<bool>(d, "hitted"));
		Run(0.2f);
		Assert.False(Field<bool>(d, "hitted"));
		// A blow from z = -5 is expected to throw the driver with speed 10, moving toward -z and
		// downward.
		d.DropDriverBlow(new Vector3(0, 0, -5));
		var v = d.GetComponent<Rigidbody>().velocity;
		Assert.True(v.z < 0 && v.y < 0);
		Assert.Equal(10f, v.magnitude, 3);
		d.CurrentSocket = d.gameObject.AddComponent<CharacterSocketBase>();
		// Dropping the driver removes it from the car's list and clears its socket.
		d.DropDriver(DriverDropType.Driver);
		Assert.Empty(car.drivers);
		Assert.Null(d.CurrentSocket);
		var outline = d.gameObject.AddComponent<Outline>();
		SetField(d, "_outline", outline);
		// Deactivating and reactivating the driver is expected to reset the outline color to the
		// blue UI constant.
		d.gameObject.SetActive(false);
		d.gameObject.SetActive(true);
		Assert.Equal(Constants.UI.OutlineColorBlue, outline.OutlineColor);
		Add<BareDriver>().Off();
	}

	/// <summary>
	/// The bullet link starts inactive and has a Trail child. bodyLink and the driver's car are the
	/// same view, and the exhaust effect is the shooter's own transform.
	/// </summary>
	private static CarDriverShooter Shooter(PartType part, out Animator hands)
	{
		var car = Add<CarViewBase>("Car");
		car.driverPart = new CarParts { type = part };
		var s = Driver<CarDriverShooter>(car);
		var bullet = Add<BulletBase>("Bullet");
		bullet.gameObject.SetActive(false);
		new GameObject("Trail").transform.SetParent(bullet.transform);
		SetField(s, "handsAnimator", hands = Add<Animator>("Hands"));
		SetField(s, "exhaustEffect", s.transform);
		SetField(s, "bodyLink", car);
		SetField(s, "_bulletLink", bullet);
		return s;
	}

	[Fact]
	public void ShooterFiresPooledBullet()
	{
		// The panel, field, health and camera are the objects the shooter needs for firing to
		// complete.
		var play = Add<GameplayPanel>("Play");
		SetField(Add<PanelManager>("Panels"), "gameplay", play);
		SetField(play, "gameField", Add<BulletsController>("Field").gameObject.AddComponent<PanelField>());
		SetField(Add<CarHealth>("Health"), "carParts", new List<CarParts> { new CarParts { colliderHeight = 1 } });
		FakeDropAndBulletTests.Camera();
		Random.InitState(1);
		var s = Shooter(PartType.Active, out var hands);
		s.StartBehaviour();
		// Within 1.6 s the shooter plays Shoot2, and its single bullet is back in the pool,
		// inactive at the origin.
		Run(1.6f);
		Assert.Equal("Shoot2", hands.playedState);
		var bullet = Assert.Single(Field<Stack<BulletBase>>(s, "_bulletsPool"));
		Assert.False(bullet.gameObject.activeSelf);
		Assert.Equal(Vector3.zero, bullet.transform.position);
		// The hands animator is reset to Idle to show that firing repeats: Shoot2 is played again
		// within 1 s.
		hands.Play("Idle");
		Run(1f);
		Assert.Equal("Shoot2", hands.playedState);
	}

	[Fact]
	public void ShooterHoldsFire()
	{
		// A shooter whose driver part is destroyed, and a shooter dropped from its car, must never
		// play a hands state.
		Shooter(PartType.Destroyed, out var broken).StartBehaviour();
		var dropped = Shooter(PartType.Active, out var hands);
		dropped.StartBehaviour();
		dropped.DropDriver(DriverDropType.Driver);
		Run(2f);
		Assert.Null(broken.playedState);
		Assert.Null(hands.playedState);
	}

	private static CarDriverRoofJumper Jumper(Transform roof, Transform fx)
	{
		var j = Driver<CarDriverRoofJumper>(null);
		j.transform.SetParent(roof);
		SetField(j, "spearRoot", new GameObject("Spear").transform);
		SetField(j, "blowFxRoot", fx);
		// xMove passes through 0, 2 and 3 at times 0, 1 and 2. yMove stays at 1.
		SetField(j, "xMove", new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 2), new Keyframe(2, 3)));
		SetField(j, "yMove", new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 1)));
		SetField(j, "bodyCollider", j.gameObject.AddComponent<BoxCollider2D>());
		return j;
	}

	[Fact]
	public void RoofJumperLeapsAndDies()
	{
		var j = Jumper(new GameObject("Roof").transform, null);
		Step(0.02f);
		// Jump detaches the jumper from the roof. After 1.1 s it is at (4, 2, 0).
		j.Jump();
		Assert.Null(j.transform.parent);
		Run(1.1f);
		Assert.Equal(new Vector3(4, 2, 0), j.transform.position);
		var player = Add<BoxCollider2D>("Player");
		// A collider on the Player layer placed 0.5 units away destroys the jumper within 0.1 s.
		// Assert.False relies on Unity's overloaded bool on the destroyed object.
		player.gameObject.layer = LayerMask.NameToLayer("Player");
		player.transform.position = new Vector3(4.5f, 2, 0);
		Run(0.1f);
		Assert.False(j);
	}

	[Fact]
	public void RoofJumperCleanReturnsToRoof()
	{
		var roof = new GameObject("Roof").transform;
		var j = Jumper(roof, new GameObject("Fx").transform);
		// After a car drop and a manual unparenting, OnCleanDriver puts the jumper back under its
		// original roof.
		j.DropDriver(DriverDropType.Car);
		j.transform.SetParent(null);
		j.OnCleanDriver();
		Assert.Same(roof, j.transform.parent);
	}
}
