/*
 * Tests for FakeDrop parts, which take their mesh and material from registered bodies and fly off
 * the car when dropped, for the collector box, gas can and enemy gun drops, and for BulletBase
 * flight. The constructor registers gasCan both as the GASCAN container and under "LeftPart_4". It
 * then builds a car with id 4, a rigidbody controller and a Parts child, and Part<T> creates each
 * drop under that child. The tests use the car's angular velocity, player coins and hp, particle
 * counts and active flags to confirm what a drop did and how many times.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static CarViewAndDriverTests;
using static SceneObjects;
using static UnityEngine.UnityHost;

public class FakeDropAndBulletTests
{
	private readonly CarViewBase car;
	private readonly Rigidbody carRb;
	private readonly GameObject gasCan;
	private readonly Transform parts;

	public FakeDropAndBulletTests()
	{
		Reset();
		PlayerPrefs.DeleteAll();
		gasCan = Body("GasCan");
		gasCan.AddComponent<ShootListener>();
		// A LeftPart drop on this car with id 4 finds this entry by the key "LeftPart_4" and takes
		// gasCan's mesh.
		Static.BodyParts.Containers[DropType.GASCAN] = gasCan;
		Static.BodyParts.Bodies["LeftPart_4"] = gasCan;
		car = Add<CarViewBase>("Car");
		car.myId = 4;
		carRb = car.gameObject.AddComponent<Rigidbody>();
		SetField(car.gameObject.AddComponent<CarRigidbodyController>(), "body", carRb);
		parts = new GameObject("Parts").transform;
		parts.SetParent(car.transform);
	}

	/// <summary>
	/// Every body has its own mesh and material, so comparing them by reference shows which body a
	/// part copied.
	/// </summary>
	private static GameObject Body(string name)
	{
		var go = new GameObject(name);
		go.AddComponent<MeshFilter>().sharedMesh = new Mesh();
		go.AddComponent<MeshRenderer>().sharedMaterial = new Material();
		return go;
	}

	private static Mesh Mesh(Component c) => c.GetComponent<MeshFilter>().sharedMesh;

	/// <summary>
	/// Every part sits one unit above its parent and is connected to the test car. Switchers also
	/// get a Broken child to switch to.
	/// </summary>
	private T Part<T>(DropType type, bool switcher = false) where T : FakeDrop
	{
		var p = Body("Part").AddComponent<T>();
		p.transform.SetParent(parts);
		p.transform.localPosition = Vector3.up;
		SetField(p, "_dropType", type);
		SetField(p, "isSwitcher", switcher);
		if (switcher)
			SetField(p, "switchTo", new GameObject("Broken").transform);
		p.ConnectedToCar = car;
		return p;
	}

	/// <summary>
	/// Adds up all damage received, so a test can check the total.
	/// </summary>
	private class HitCar : CarViewBase
	{
		public float taken;
		public override bool DamageCar(float damage) => (taken += damage) > 0;
	}

	[Fact]
	public void PartPicksBodyAndDrops()
	{
		var barrel = Body("Barrel");
		Static.BodyParts.Containers[DropType.COLLECTBALE_PART_BARREL] = barrel;
		barrel.AddComponent<ShootListener>();
		var part = Part<FakeDrop>(DropType.COLLECTBALE_PART_OF_CAR);
		var left = Part<FakeDrop>(DropType.LeftPart);
		var broken = new GameObject("Broken");
		broken.SetActive(false);
		SetField(part, "switchTo", broken.transform);
		// After one step each part has taken its mesh: the car part from the barrel container, the
		// left part from gasCan.
		Step(0.02f);
		Assert.Same(Mesh(barrel.transform), Mesh(part));
		Assert.Same(barrel.GetComponent<Renderer>().sharedMaterial, part.GetComponent<Renderer>().sharedMaterial);
		Assert.Same(Mesh(gasCan.transform), Mesh(left));
		// Dropping detaches the part, throws it upward, applies DROP_TORQUE to the car once and
		// shows the switchTo object.
		part.DropPart(Vector3.zero);
		var body = part.GetComponent<Rigidbody>();
		Assert.Null(part.transform.parent);
		Assert.True(body.velocity.y > 0);
		Assert.Equal(Static.CAR.DROP.DROP_TORQUE, carRb.angularVelocity);
		Assert.True(broken.activeSelf);
		Assert.True(part.Listener.CanHit);
		// The listener takes only one hit. That hit adds a second DROP_TORQUE to the car.
		part.Listener.StartHit();
		Assert.False(part.Listener.CanHit);
		Assert.Equal(2 * Static.CAR.DROP.DROP_TORQUE, carRb.angularVelocity);
		body.velocity = new Vector3(0.3f, 0, 0);
		part.transform.eulerAngles = new Vector3(0, 90, 0);
		// After one 0.02 s step the x velocity falls from 0.3 to 0.18, and the yaw drops below 90.
		Step(0.02f);
		Assert.Equal(0.18f, body.velocity.x, 3);
		Assert.InRange(part.transform.eulerAngles.y, 80f, 89.9f);
	}

	[Fact]
	public void CollectorBoxAddsCoinsOnce()
	{
		var player = Add<PlayerManager>("Player");
		Static.MAIN_DATA.CASH_PARTICLE_BODY = gasCan;
		// Car id 4 is worth 250 coins. The player's coins go from 1250 after the first drop to
		// 1500 after the second.
		Static.BodyParts.CollectorBoxCash[4] = 250;
		var box = Part<FakeDropCollectorBox>(DropType.MONEY);
		var cash = Add<Rigidbody>("Coin");
		foreach (var f in new[] { "defaultBox", "bodiesRoot", "cashRoot", "cashFxRoot" })
			SetField(box, f, new GameObject(f).transform);
		SetField(box, "cashBodies", new List<Rigidbody> { cash });
		var plank = Add<Rigidbody>("Plank");
		SetField(box, "boxBodies", new List<Rigidbody> { plank });
		Step(0.02f);
		int raised = 0;
		Action onAdded = () => raised++;
		FakeDropCollectorBox.OnAddedCoins += onAdded;
		box.DropPart(Vector3.zero);
		Assert.Equal(1250, player.Coins);
		Assert.True(cash.gameObject.activeSelf && plank.gameObject.activeSelf && plank.transform.parent == null);
		Assert.Equal(Static.CAR.DROP.DROP_TORQUE * 2, carRb.angularVelocity);
		// The box is connected to the car again before the second drop. The coins increase again,
		// but OnAddedCoins is raised only once.
		box.ConnectedToCar = car;
		box.DropPart(Vector3.zero);
		FakeDropCollectorBox.OnAddedCoins -= onAdded;
		Assert.Equal(1500, player.Coins);
		Assert.Equal(1, raised);
	}

	[Fact]
	public void EnemyBaseGasCanBlowsOnce()
	{
		var bar = Add<HealthSystemManager>("Bar");
		SetField(bar, "hpLines", new List<Image>());
		SetField(bar, "hpText", Add<Text>("Hp"));
		var ui = Add<CarUI>("UI");
		SetField(ui, "healthSystemManager", bar);
		var pc = Add<PlayerCar>("Car");
		SetField(pc, "ui", ui);
		var motion = Add<PlayerMotion>("Motion");
		SetField(motion, "car", pc);
		SetField(motion, "carDecorators", new List<PlayerCarWithDecor> { new PlayerCarWithDecor() });
		var player = Add<PlayerManager>("Player");
		SetField(Add<FaceControler>("Faces"), "minBodyParts", 4);
		var gore = Part<FakeDropGasCan>(DropType.GASCAN).gameObject.AddComponent<ParticleSystem>();
		var can = Part<FakeDropEnemyBaseGasCan>(DropType.GASCAN);
		var fx = new GameObject("Blow").transform;
		SetField(can, "blowFxRoot", fx);
		var enemy = Add<CarViewBase>("Enemy");
		enemy.transform.position = Vector3.right;
		SetField(Add<EnemyCarViewController>("Enemies"), "views", new List<CarViewBase> { enemy });
		var mark = new GameObject("Mark").transform;
		SetField(Add<DamageIndicator>("Indicator"), "indicator", mark);
		Add<BoxCollider>("PlayerCar").gameObject.layer = LayerMask.NameToLayer("Player");
		Step(0.02f);
		// The gas can is dropped, hit, and blown at the enemy base. The indicator moves at once to
		// the enemy's position, x = 1.
		can.DropPart(Vector3.zero);
		can.Listener.StartHit();
		can.DropPartBlowBase(Vector3.zero);
		Assert.Equal(Vector3.right, mark.position);
		// At 4.9 s the player's hp is still 1000. By 5.1 s the blow has landed, hp is between 980
		// and 990, the effect has moved to the can's world position (0, 1, 0), and the can is
		// inactive.
		Run(4.9f);
		Assert.Equal(1000, player.HpValue);
		Run(0.2f);
		Assert.InRange(player.HpValue, 980, 990);
		Assert.Equal(Vector3.up, fx.position);
		Assert.Equal(4, gore.particleCount);
		Assert.False(can.gameObject.activeSelf);
	}

	[Fact]
	public void GasCanGoreAndEnemyGun()
	{
		Add<FaceControler>("Faces");
		var can = Part<FakeDropGasCan>(DropType.GASCAN);
		var gore = can.gameObject.AddComponent<ParticleSystem>();
		SetField(can, "switchTo", new GameObject("Plain").transform);
		var gunPart = Part<FakeDropEnemyGun>(DropType.LeftPart);
		var gun = Add<EnemyCarGunBase>("Gun");
		SetField(gunPart, "gun", gun);
		var swapGun = Part<FakeDropEnemyGun>(DropType.LeftPart, true);
		SetField(swapGun, "gun", gun);
		var cans = new[] { Part<FakeDropGasCan>(DropType.GASCAN), Part<FakeDropGasCan>(DropType.GASCAN, true) };
		Step(0.02f);
		// A first drop makes no gore. Once the car is both out of control and over hit, the drop
		// emits 4 particles.
		can.DropPart(Vector3.zero);
		Assert.Equal(0, gore.particleCount);
		car.outOfControl = car.overHit = true;
		can.DropPart(Vector3.zero);
		Assert.Equal(4, gore.particleCount);
		// Dropping an enemy gun part connects the gun to the car's view. The switcher gun does
		// this too, after the view is cleared.
		gunPart.DropPart(Vector3.zero);
		Assert.Same(car, Field<CarViewBase>(gun, "view"));
		SetField(gun, "view", null);
		swapGun.DropPart(Vector3.zero);
		Assert.Same(car, Field<CarViewBase>(gun, "view"));
		// The other cans are dropped after the car flags are set, so each emits 4 gore particles
		// whether it is a switcher or not.
		foreach (var c in cans)
		{
			gore = c.gameObject.AddComponent<ParticleSystem>();
			c.DropPart(Vector3.zero);
			Assert.Equal(4, gore.particleCount);
		}
	}

	[Fact]
	public void GasCanBlowsOnceWhereItHits()
	{
		Add<FaceControler>("Faces");
		var can = Part<FakeDropGasCan>(DropType.GASCAN);
		can.gameObject.AddComponent<ParticleSystem>();
		var fx = new GameObject("Blow").transform;
		fx.gameObject.SetActive(false);
		SetField(can, "blowFxRoot", fx);
		var enemy = Add<HitCar>("Enemy");
		SetField(Add<EnemyCarViewController>("Enemies"), "views", new List<CarViewBase> { enemy });
		// Two Player-layer colliders are placed so the test can show that the blow damages the
		// enemy once, for 100 in total, and not once per collider.
		foreach (var name in new[] { "Hood", "Door" })
			Add<BoxCollider>(name).gameObject.layer = LayerMask.NameToLayer("Player");
		Step(0.02f);
		can.DropPart(Vector3.zero);
		can.Listener.StartHit();
		Run(5.1f);
		Assert.Equal((true, 100f, false), (fx.gameObject.activeSelf, enemy.taken, can.gameObject.activeSelf));
	}

	/// <summary>
	/// Shared with the shooter tests. It adds a main-tagged camera ten units back on the z axis.
	/// </summary>
	internal static void Camera()
	{
		var cam = Add<Camera>("Camera");
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 0, -10);
	}

	/// <summary>
	/// The bullet flies toward (5, 0, 0) for flyTime. end returns the point passed to the pool
	/// callback, or null while the bullet is still flying.
	/// </summary>
	private static BulletBase Bullet(float flyTime, out System.Func<Vector3?> end)
	{
		Camera();
		var b = Add<BulletBase>("Bullet");
		new GameObject("Trail").transform.SetParent(b.transform);
		Vector3? last = null;
		end = () => last;
		b.OnCreateFromPool(p => last = p, new Vector3(5, 0, 0), flyTime);
		return b;
	}

	[Fact]
	public void BulletFliesUntilTimeEdgeOrBreak()
	{
		// A 0.1 s bullet faces +x and has not ended at 0.05 s. By 0.15 s it ends with y between
		// 2.9 and 3.6 and its Trail child turned off.
		var b = Bullet(0.1f, out var end);
		Assert.Equal(1f, b.transform.forward.x, 3);
		Run(0.05f);
		Assert.Null(end());
		Run(0.1f);
		Assert.InRange(end().Value.y, 2.9f, 3.6f);
		Assert.False(b.transform.GetChild(0).gameObject.activeSelf);
		// A 10 s bullet ends early, by 0.5 s, with y between 5.77 and 6.3.
		Bullet(10f, out end);
		Run(0.5f);
		Assert.InRange(end().Value.y, 5.77f, 6.3f);
		b = Bullet(10f, out end);
		Run(0.05f);
		// Setting Break ends a bullet within one 0.02 s step, with y between 1 and 2.6.
		b.Break = true;
		Step(0.02f);
		Assert.InRange(end().Value.y, 1f, 2.6f);
	}
}
