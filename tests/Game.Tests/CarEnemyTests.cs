/*
 * Tests for CarEnemy driven by the player's vehicle health, level start events and gun hits. The
 * constructor seeds Random and builds the singletons that CarEnemy reaches, namely player, pools,
 * skills, sounds, game and panels. It then wires one car with a single 100 hp part and a driver
 * whose parts aggregator holds one 50 hp state. The tests set VehicleHealth and raise
 * CarDestroyedEvent, or call EnemyHitted with different guns, and then check animator flags, part
 * hit points, part types and panel state.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static SceneObjects;

public class CarEnemyTests
{
	private PlayerManager player;
	private CarEnemy car;
	/// <summary>
	/// The same part instance is put into the health config's carParts, so hits on the car can be
	/// read back from part.hp and part.type.
	/// </summary>
	private CarParts part = new() { hp = 100, colliderActiveRange = new Vector2(0, 2) }, driverPart = new();
	private Animator view;
	private Text flash;
	private CarHealth health;
	private CarDriverBase driver;

	public CarEnemyTests()
	{
		UnityHost.Reset();
		PlayerPrefs.DeleteAll();
		// Random is seeded so that chance-based rolls give the same result on every run.
		Random.InitState(3);
		(player, view, flash, health) = (Add<PlayerManager>(), Add<Animator>(), Add<Text>(), Add<CarHealth>());
		// The left and right collider animators are one shared animator, so the DelayTime read
		// from the left one covers both.
		health.Set("carParts", new List<CarParts> { part }).leftColliderAnimator = health.rightColliderAnimator = Add<Animator>();
		health.rocketTutorialHolder = new GameObject();
		Add<PoolsHandlerView>().Set("reactionText", flash).gameObject.AddComponent<PlayerSkillsConfig>().gameObject.AddComponent<PlayerSkillManager>();
		Add<SoundManager>().gameObject.AddComponent<GameManager>();
		// Four effect entries are supplied. Their values are not used by these tests.
		Add<SoundScript>().Set("effects", new List<string> { "", "", "", "" });
		Add<PanelManager>().Set("levelEnd", Add<LevelEndPanel>());
		driver = Add<CarDriverBase>().Set("_rootBody", Add<Rigidbody>());
		driver.partsAgregator = new() { states = { new() { hp = 50, range = new Vector2(0, 2) } } };
		car = Add<CarEnemy>().Set("_hitFxLink", Add<ParticlesPoolObject>().Set("lifeTime", 1f)).Set("driverViewLink", driver)
			.Set("currentDriverView", Add<CarDriverBase>()).Set("driverPart", driverPart);
		car.CreateCarView(Add<CarViewBase>().Set("carAnimator", view).Set("offsetMove", new Vector2(0.1f, 0.2f)), health);
	}

	[Fact]
	public void FirstCarPushesTillThePlayerDies()
	{
		car.transform.position = Vector3.right * 5;
		// Starting a level at 0.2 is expected, after 2.5 s, to bring the car to (0, 0.2) and to
		// put the same 0.2 into the collider animators' DelayTime.
		EventManager.OnLevelStart(0.2f, true);
		UnityHost.Run(2.5f);
		Assert.Equal((new Vector3(0, 0.2f), 0.2f), (car.transform.position, health.leftColliderAnimator.GetFloat("DelayTime")));
		car.transform.position = Vector3.right * 5;
		// With the player's vehicle health at 0, a level start must leave the car where it was,
		// even after 30 s.
		player.CurrentData.VehicleHealth = 0;
		EventManager.OnLevelStart(0f, false);
		UnityHost.Run(30f);
		Assert.Equal(5f, car.transform.position.x);
	}

	[Fact]
	public void PlayerHpMovesTheCarState()
	{
		var keys = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1), new Keyframe(2, 1));
		var jumper = Add<CarDriverRoofJumper>().Set("spearRoot", flash.transform).Set("xMove", keys).Set("yMove", keys);
		car.Set("currentDriverView", jumper.Set("bodyCollider", jumper.gameObject.AddComponent<BoxCollider2D>()));
		player.CurrentData.VehicleHealth = 250;
		// The car's state follows the player's VehicleHealth, which is read on each destroyed
		// event. 250 sets Car30Percents only. 50 sets Car10Percents, destroys the driver part and
		// scales the roof jumper to 1.3. 0 opens a lost level end panel and flips the car's x
		// scale to -1.
		EventManager.CarDestroyedEvent();
		Assert.True(view.GetBool("Car30Percents") && !view.GetBool("Car10Percents"));
		player.CurrentData.VehicleHealth = 50;
		EventManager.CarDestroyedEvent();
		Assert.Equal((true, PartType.Destroyed, 1.3f), (view.GetBool("Car10Percents"), driverPart.type, jumper.transform.localScale.x));
		player.CurrentData.VehicleHealth = 0;
		EventManager.CarDestroyedEvent();
		var end = PanelManager.Instance.LevelEnd;
		Assert.Equal((false, true, -1f), (end.IsWin, end.gameObject.activeSelf, car.transform.localScale.x));
	}

	[Fact]
	public void PlainDriverStaysWhenTheCarNearsDeath()
	{
		player.CurrentData.VehicleHealth = 50;
		// This is the same 50 hp step as above, but with the plain driver from the constructor in
		// place of a roof jumper.
		EventManager.CarDestroyedEvent();
		Assert.Equal((true, PartType.Destroyed), (view.GetBool("Car10Percents"), driverPart.type));
	}

	[Fact]
	public void HitsDamagePartsAndDriver()
	{
		var hit = Add<ShootListener>();
		part.colliderListeners = new() { Add<ShootListener>(), hit };
		// Each call names the listener that was hit. Here that listener is the second of the
		// part's two listeners.
		car.EnemyHitted(ShootHitType.Part, Vector3.one, hit, GunType.Gun2, false);
		Assert.Equal(100 - StaticVariables.GUN_DAMAGE_LASER, part.hp);
		// Giving lightPierce level 1 with the chance at index 2 set to 1 makes the pierce certain,
		// so the FLASH! reaction is shown and the extra pierce damage is applied on the Minigun
		// hit.
		PlayerSkillManager.Instance.lightPierce = 1;
		PlayerSkillsConfig.Instance.lightPierceChance[2] = 1f;
		car.EnemyHitted(ShootHitType.Part, Vector3.one, hit, GunType.Minigun, false);
		Assert.Equal((55 - StaticVariables.GUN_DAMAGE_LIGHT_PIERCE, "FLASH!"), (part.hp, flash.text));
		// Waiting 1.1 s before the Gun4 hit lets it destroy the part. By then the test expects
		// three pooled hit particle objects in the scene.
		UnityHost.Run(1.1f);
		car.EnemyHitted(ShootHitType.Part, Vector3.one, hit, GunType.Gun4, false);
		Assert.Equal((PartType.Destroyed, 3), (part.type, Object.FindObjectsOfType<ParticlesPoolObject>().Length));
		// A Blow drop type with one vampire bullet loaded makes the driver hit add the minimum
		// vampire bullet count to saved data and show "+1".
		car.Set("driverDropType", DriverDropType.Blow).Set("_currentBullets", new List<BulletBase> { Add<BulletVampire>() });
		car.EnemyHitted(ShootHitType.Driver, Vector3.one, hit, GunType.Gun3, false);
		int bullets = 0;
		SavingData.UserEditData(e => bullets = e.vampireBulletCount);
		Assert.Equal((StaticVariables.MIN_VAMPIRE_BULLET_ADD, "+1"), (bullets, flash.text));
		// A second driver hit destroys the driver's state with id 1.
		car.EnemyHitted(ShootHitType.Driver, Vector3.one, hit, GunType.Gun3, false);
		Assert.Equal(PartType.Destroyed, driver.partsAgregator.FindState(1).type);
	}
}
