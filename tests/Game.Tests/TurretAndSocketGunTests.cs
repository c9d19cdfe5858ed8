/*
 * Tests the enemy car gun turret and the character socket gun in a simulated Unity host whose
 * clock is advanced with UnityHost.Run and Step. Helper builders assemble views, turrets and
 * sockets and inject their private fields through UnityHost.SetField. Shots are counted as
 * instantiated bullet copies. The tests then check timing, aim, pooling, ownership and shutdown
 * after a player death or car destruction.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class TurretAndSocketGunTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this resets the host and saved prefs before
    /// every test.
    /// </summary>
    public TurretAndSocketGunTests()
    {
        UnityHost.Reset();
        PlayerPrefs.DeleteAll();
    }

    /// <summary>
    /// Builds an enemy view with a rigidbody moving at (2,0,0), a gun child and two shoot poses at
    /// local (0,1,0) and (1,1,0). It also registers the view in an EnemyCarViewController. The boss
    /// test expects each shot's up to be the pose's forward plus this velocity, normalized.
    /// </summary>
    private static T MakeEnemyView<T>(out List<Transform> poses) where T : EnemyCarViewBase
    {
        var view = CarBaseTests.MakeView<T>("Enemy");
        var rb = view.gameObject.AddComponent<Rigidbody>();
        rb.velocity = new Vector3(2f, 0f, 0f);
        UnityHost.SetField(view, "rb", rb);
        var gun = new GameObject("Gun").transform;
        gun.SetParent(view.transform);
        UnityHost.SetField(view, "gun", gun);
        poses = new List<Transform>();
        for (int i = 0; i < 2; i++)
        {
            var pose = new GameObject("Pose" + i).transform;
            pose.SetParent(view.transform);
            pose.localPosition = new Vector3(i, 1f, 0f);
            poses.Add(pose);
        }
        UnityHost.SetField(view, "shootPoses", poses);
        var controller = new GameObject("Views").AddComponent<EnemyCarViewController>();
        UnityHost.SetField(controller, "views", new List<CarViewBase> { view });
        return view;
    }

    /// <summary>
    /// The 0.5 s delay is why the boss test runs 0.6 s before expecting the first shot.
    /// </summary>
    private static EnemyCarGunTurret MakeTurret()
    {
        var turret = new GameObject("Turret").AddComponent<EnemyCarGunTurret>();
        UnityHost.SetField(turret, "_bulletLink", MakeBullet("Bullet"));
        UnityHost.SetField(turret, "delay", 0.5f);
        UnityHost.SetField(turret, "fakeGun", new GameObject("FakeGun").transform);
        return turret;
    }

    private static BulletBase MakeBullet(string name)
    {
        var bullet = new GameObject(name).AddComponent<BulletBase>();
        new GameObject("Fx").transform.SetParent(bullet.transform);
        return bullet;
    }

    /// <summary>
    /// Unity's Instantiate appends "(Clone)" to copies, so the "Bullet" prefab and any pool-seeded
    /// bullet are not counted here.
    /// </summary>
    private static List<BulletBase> Shots() =>
        Object.FindObjectsOfType<BulletBase>().Where(b => b.name.EndsWith("(Clone)")).ToList();

    [Fact]
    public void TurretTakesTheBossGunAndShootsEveryCooldownUntilStopped()
    {
        var boss = MakeEnemyView<BossOneCarView>(out var poses);
        // A 90° yaw turns the second pose's forward to +x, so its shot should point along
        // (1,0,0)+(2,0,0), which normalizes to Vector3.right.
        poses[1].rotation = Quaternion.Euler(0f, 90f, 0f);
        var turret = MakeTurret();

        turret.OnCarCreated(boss);
        turret.StartBehaviour();
        Assert.True(boss.CarAnimator.GetBool("EnterOfShoot"));
        Assert.Empty(Shots());
        // At 0.6 s the 0.5 s delay has passed, so exactly one shot is expected.
        UnityHost.Run(0.6f);
        var first = Assert.Single(Shots());
        UnityHost.Run(1f);
        // One more second adds only one shot, and it comes from the second pose.
        int afterTwoCooldowns = Shots().Count;
        turret.StopBehaviour();
        UnityHost.Run(2f);

        CarBaseTests.Near(poses[0].position, first.transform.position);
        // Pose 0 has identity rotation, so its forward (0,0,1) plus velocity (2,0,0) gives
        // (2,0,1).
        CarBaseTests.Near(new Vector3(2f, 0f, 1f).normalized, first.transform.up);
        Assert.Same(boss, first.GetOwnerPlayer());
        Assert.Equal(2, afterTwoCooldowns);
        Assert.Equal(2, Shots().Count);
        var second = Shots().Single(b => b != first);
        CarBaseTests.Near(poses[1].position, second.transform.position);
        CarBaseTests.Near(Vector3.right, second.transform.up);
    }

    [Fact]
    public void TurretUsesItsSettingsPoolBoxesItsGunAndHoldsFireWithoutLivingViewOrPlayer()
    {
        var view = MakeEnemyView<EnemyCarViewBase>(out _);
        var turret = MakeTurret();
        var pooled = MakeBullet("Pooled");
        turret.Settings = new DefaultEnemyCarGunSettings { ShootCd = 0.25f };
        // The pool-seeded bullet is not a clone, so a shot taken from the pool leaves Shots empty
        // while that bullet still gets the view as owner.
        turret.Settings.BulletsPool.Push(pooled);
        turret.OnCarCreated(view);
        view.Gun.localPosition = new Vector3(1f, 0.5f, -2f);

        turret.StartBehaviour();
        UnityHost.Run(0.3f);
        Assert.Empty(Shots());
        Assert.Same(view, pooled.GetOwnerPlayer());
        // After 0.3 s the gun's x moves from 1 to about 0.09 and its z from -2 to about -0.51. Its
        // y stays at 0.5.
        CarBaseTests.Near(new Vector3(0.09f, 0.5f, -0.51f), view.Gun.localPosition);
        UnityHost.Run(0.3f);
        int shots = Shots().Count;
        Assert.True(shots > 0);

        turret.OnPlayedDead();
        UnityHost.Run(1f);
        // After OnPlayedDead, a further second of running adds no shots.
        Assert.Equal(shots, Shots().Count);

        view.DestroyCar();
        // Once the view is destroyed, calling StartBehaviour again must not fire.
        turret.StartBehaviour();
        UnityHost.Run(1f);
        Assert.Equal(shots, Shots().Count);
    }

    /// <summary>
    /// Places the target at (0,0,10), the socket at (5,0,0) and the shoot poses at (0,0,20) and
    /// (1,0,20). Passing false to SetParent keeps the fake gun at local zero under the socket.
    /// </summary>
    private static CharacterSocketGun MakeSocket(out CarViewBase target, out List<Transform> poses, out Transform fakeGun)
    {
        new GameObject("Game").AddComponent<GameController>().CarTakera =
            new CarTakera { TimingDistance = 44.5f, OffsetBtwChars = 1f };
        target = CarBaseTests.MakeView<CarViewBase>("Target");
        target.transform.position = new Vector3(0f, 0f, 10f);
        var socket = new GameObject("Socket").AddComponent<CharacterSocketGun>();
        socket.transform.position = new Vector3(5f, 0f, 0f);
        fakeGun = new GameObject("FakeGun").transform;
        fakeGun.SetParent(socket.transform, false);
        poses = new List<Transform>();
        for (int i = 0; i < 2; i++)
        {
            var pose = new GameObject("Pose" + i).transform;
            pose.position = new Vector3(i, 0f, 20f);
            poses.Add(pose);
        }
        UnityHost.SetField(socket, "fakeGun", fakeGun);
        UnityHost.SetField(socket, "shootPoses", poses);
        UnityHost.SetField(socket, "_bulletLink", MakeBullet("Bullet"));
        return socket;
    }

    [Fact]
    public void SocketAimsAtTheTargetsNextPositionAndLobsPooledBulletsToTheShootPoints()
    {
        var socket = MakeSocket(out var target, out var poses, out var fakeGun);

        socket.OnCarCreated(target, null);
        UnityHost.Step(1f / 60f);
        // The expected aim is from the socket at (5,0,0) toward (0,0,11), one unit past the
        // target's z.
        CarBaseTests.Near(new Vector3(-5f, 0f, 11f).normalized, socket.transform.forward);
        var shot = Assert.Single(Shots());
        var spot = fakeGun.localPosition;
        // After one frame the fake gun has moved off its local origin to a point inside this box.
        Assert.InRange(spot.x, -0.74f, 0.95f);
        Assert.InRange(spot.y, -0.51f, -0.34f);
        Assert.InRange(spot.z, 1.7f, 2.02f);
        shot.ClaimBullet(target);

        UnityHost.Run(0.7f);
        Assert.False(shot.gameObject.activeSelf);
        // After being claimed, the shot ends inactive at the first shoot pose with no owner.
        CarBaseTests.Near(poses[0].position, shot.transform.position);
        Assert.Null(shot.GetOwnerPlayer());

        UnityHost.Run(0.5f);
        // After another 0.5 s the same object is still the only clone, so a shot is reused rather
        // than instantiated again.
        Assert.Same(shot, Assert.Single(Shots()));
    }

    [Fact]
    public void DeadPlayerStopsTheShotsAndCleaningDestroysPooledBulletsAndTheSocket()
    {
        var socket = MakeSocket(out var target, out _, out _);
        socket.OnCarCreated(target, null);
        UnityHost.Step(1f / 60f);
        var shot = Assert.Single(Shots());

        socket.OnPlayedDead();
        UnityHost.Run(1.5f);
        Assert.Empty(Shots());

        target.DestroyCar();
        UnityHost.Step(1f / 60f);
        // Unity overloads == so destroyed objects compare equal to null, which Assert.Null would
        // not see.
        Assert.True(shot == null);
        Assert.True(socket == null);
    }
}
