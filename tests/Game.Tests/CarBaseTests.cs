/*
 * Tests for CarBase and CarBoosterShop, which build car views from a link view and a health config
 * and respond to global EventManager events. MakeCar connects a CarBase to a lane runner and a
 * linear speed curve, and MakeView and MakeHealth supply the view and config. Events are raised
 * through EventManager, the host is run for a set time, and the tests then check the runner's
 * speeds, the animator flags, the hit points and the view transforms. Every test subscribes and
 * unsubscribes its own handlers, because EventManager events are static and would otherwise carry
 * over between tests.
 */
using System;
using System.Collections.Generic;
using Dreamteck.Forever;
using UnityEngine;
using Xunit;

public class CarBaseTests
{
    public CarBaseTests()
    {
        // The host and PlayerPrefs are reset for each test because views are pooled and saved
        // values would otherwise leak into the next test.
        UnityHost.Reset();
        PlayerPrefs.DeleteAll();
    }

    /// <summary>
    /// Shared with the other test classes. It uses a tolerance of 0.001, and the failure message
    /// prints both vectors.
    /// </summary>
    internal static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 1e-3f, $"{expected} != {actual}");

    /// <summary>
    /// The animator is stored in the private carAnimator field, so tests can read flags such as
    /// Walk and Stop through CarAnimator.
    /// </summary>
    internal static T MakeView<T>(string name) where T : CarViewBase
    {
        var view = new GameObject(name).AddComponent<T>();
        UnityHost.SetField(view, "carAnimator", view.gameObject.AddComponent<Animator>());
        return view;
    }

    /// <summary>
    /// The config uses base 10, driver 4, gun 6 and scale 2. The tests below expect a full hp of 20
    /// from these numbers.
    /// </summary>
    internal static CarHealth MakeHealth()
    {
        var cfg = new GameObject("Health").AddComponent<CarHealth>();
        cfg.FullBaseContainer = 10f;
        cfg.FullDriverContainer = 4f;
        cfg.FullGunHp = 6f;
        cfg.BaseScale = 2f;
        return cfg;
    }

    /// <summary>
    /// speedCurve rises linearly from 0 at time 0 to 20 at time 10.
    /// </summary>
    private static CarBase MakeCar(out CustomLaneRunner runner)
    {
        var car = new GameObject("Car").AddComponent<CarBase>();
        runner = new GameObject("Runner").AddComponent<CustomLaneRunner>();
        UnityHost.SetField(car, "_laneRunner", runner);
        UnityHost.SetField(car, "speedCurve", AnimationCurve.Linear(0f, 0f, 10f, 20f));
        return car;
    }

    [Fact]
    public void CreateCarViewBuildsAPooledViewUnderTheCarAndHitsReachIt()
    {
        var car = MakeCar(out _);
        // The car is moved and the link is offset and rotated 90 degrees, so the test can show
        // that the created view ignores the link's own transform.
        car.transform.position = new Vector3(3f, 0f, 7f);
        var link = MakeView<CarViewBase>("ViewA");
        link.transform.localPosition = new Vector3(1f, 2f, 3f);
        link.transform.localRotation = Quaternion.Euler(0f, 90f, 0f);
        var cfg = MakeHealth();
        int pushed = 0, shot = 0;
        // The counters check that each hit raises its global event exactly once.
        Action onPush = () => pushed++, onShot = () => shot++;
        EventManager.CarPushedEvent += onPush;
        EventManager.CarShootedEvent += onShot;

        car.CreateCarView(link, cfg);
        var view = car.MainCarView;
        car.CarPushed(3f);
        car.CarShooted(2f, Vector3.zero);
        // The expected 15 equals the full 20 minus the 3 pushed and the 2 shot.
        float hpAfterHits = car.GetCurrentHp();
        // CleanCars is expected to deactivate the view, and calling CreateCarView again with the
        // same link must reuse that same pooled view, now active and back at full hp.
        car.CleanCars();
        bool activeAfterClean = view.gameObject.activeSelf;
        car.CreateCarView(link, cfg);

        EventManager.CarPushedEvent -= onPush;
        EventManager.CarShootedEvent -= onShot;
        // The view is a new object under the car, at the car's position and facing world forward,
        // even though the link was offset and turned.
        Assert.NotSame(link, view);
        Assert.Same(car.transform, view.transform.parent);
        Near(new Vector3(3f, 0f, 7f), view.transform.position);
        Near(Vector3.forward, view.transform.forward);
        Assert.Same(cfg, view.Cfg);
        Assert.Equal(20f, car.GetFullHp());
        Assert.Equal((1, 1), (pushed, shot));
        Assert.Equal(15f, hpAfterHits);
        Assert.False(activeAfterClean);
        Assert.Same(view, car.MainCarView);
        Assert.True(view.gameObject.activeSelf);
        Assert.Equal(20f, car.GetCurrentHp());
    }

    [Fact]
    public void SpeedEventsAndPlayerCarStopDriveTheLaneRunner()
    {
        var car = MakeCar(out var runner);
        car.CreateCarView(MakeView<CarViewBase>("ViewB"), MakeHealth());
        var animator = car.MainCarView.CarAnimator;
        // The delay before the view starts running again is set to 0.5 s. The check at 0.4 s below
        // falls inside this delay.
        UnityHost.SetField(car.MainCarView, "runDelay", 0.5f);

        EventManager.OnSpeedChanged(4f);
        EventManager.OnSpeedChangedComplete(5f);
        EventManager.BaseStateChanged((BaseState)1);
        // Speed change events pass straight through to the runner: 4 becomes TempSpeed, 5 becomes
        // Speed, and the base state is passed on.
        Assert.Equal((4f, 5f, (BaseState)1), (runner.TempSpeed, runner.Speed, runner.BaseState));

        // Stopping over 3 s at speed 5 is expected to take TempSpeed to 1 by 2.5 s with SpeedDown
        // set, and to reach 0 with Stop set by 4.5 s.
        EventManager.PlayerCarStop(true, 3f);
        Assert.False(runner.AllowMove);
        UnityHost.Run(2.5f);
        Assert.Equal(1f, runner.TempSpeed, 3);
        Assert.True(animator.GetBool("SpeedDown"));
        Assert.False(animator.GetBool("Stop"));
        UnityHost.Run(2f);
        Assert.Equal(0f, runner.TempSpeed, 3);
        Assert.True(animator.GetBool("Stop"));

        // On resume, AllowMove and Run are set at once, but TempSpeed stays 0 through the 0.5 s
        // run delay and is 2 by 1.7 s.
        EventManager.PlayerCarStop(false, 0f);
        Assert.True(runner.AllowMove);
        Assert.True(animator.GetBool("Run"));
        UnityHost.Run(0.4f);
        Assert.Equal(0f, runner.TempSpeed, 3);
        UnityHost.Run(1.3f);
        Assert.Equal(2f, runner.TempSpeed, 3);
    }

    [Fact]
    public void ASlowCarStopsWithoutSlowingDown()
    {
        var car = MakeCar(out var runner);
        car.CreateCarView(MakeView<CarViewBase>("ViewE"), MakeHealth());
        EventManager.OnSpeedChanged(1f);
        EventManager.OnSpeedChangedComplete(1f);

        // At speed 1 the stop is expected to skip the slow-down phase, so TempSpeed stays 1 and
        // SpeedDown stays false.
        EventManager.PlayerCarStop(true, 0.5f);
        UnityHost.Run(0.2f);

        Assert.Equal(1f, runner.TempSpeed);
        Assert.False(car.MainCarView.CarAnimator.GetBool("SpeedDown"));
    }

    [Fact]
    public void OnlyADestroyedEnemyCarBreaksItsWholeViews()
    {
        var car = MakeCar(out _);
        car.CreateCarView(new List<CarViewBase> { MakeView<CarViewBase>("ViewC"), MakeView<CarViewBase>("ViewD") }, MakeHealth());
        var main = car.MainCarView;
        var second = car.transform.GetChild(1).GetComponent<CarViewBase>();

        // A destroyed event while hit points remain must not break anything.
        EventManager.CarDestroyedEvent();
        Assert.False(main.IsCarDestroyed());
        Assert.False(car.IsAllCarsDestroyed());

        // The second view is destroyed directly, and a push of 25 exceeds the full 20.
        // IsAllCarsDestroyed stays false until the destroyed event arrives and 1.1 s have passed.
        second.DestroyCar();
        car.CarPushed(25f);
        Assert.False(car.IsAllCarsDestroyed());
        EventManager.CarDestroyedEvent();
        UnityHost.Run(1.1f);

        Assert.True(main.IsCarDestroyed());
        Assert.True(car.IsAllCarsDestroyed());
        // Only the main view is expected to end at scale (0, 2, 0). The view destroyed directly
        // keeps scale one.
        Near(new Vector3(0f, 2f, 0f), main.transform.localScale);
        Near(Vector3.one, second.transform.localScale);
    }

    [Fact]
    public void ShopCarWalksInWhenTheLevelStartsAndBackWhenTheShopCloses()
    {
        // A Rotate with a speed of 90 is placed in the scene. The expected yaw of 54 below equals
        // 90 times the 0.6 s simulated by that point.
        UnityHost.SetField(new GameObject("Rotate").AddComponent<Rotate>(), "speed", 90f);
        var shop = new GameObject("Shop").AddComponent<CarBoosterShop>();
        var view = MakeView<CarViewBase>("ShopView");
        // endPos is where the shop car walks to. Its start is the local position set on the next
        // line, and it later returns there.
        UnityHost.SetField(view, "endPos", new Vector3(2f, 1f, 3f));
        view.transform.localPosition = new Vector3(-5f, 0.5f, 4f);
        view.gameObject.SetActive(false);
        var cfg = MakeHealth();

        // CreateCarView activates the inactive view and attaches the config without making a copy.
        shop.CreateCarView(view, cfg);
        Assert.True(view.gameObject.activeSelf);
        Assert.Same(view, shop.MainCarView);
        Assert.Same(cfg, view.Cfg);

        // Passing 1 to OnLevelStarted holds the view still after 0.3 s. The call with no argument
        // moves it to endPos within 0.3 s.
        shop.OnLevelStarted(1f);
        UnityHost.Run(0.3f);
        Assert.Equal(-5f, view.transform.localPosition.x);
        Assert.False(view.CarAnimator.GetBool("Walk"));

        shop.OnLevelStarted();
        UnityHost.Run(0.3f);
        Near(new Vector3(2f, 1f, 3f), view.transform.localPosition);
        Assert.True(view.CarAnimator.GetBool("Walk"));
        Assert.True(view.CarAnimator.GetBool("Stop"));
        Assert.Equal(54f, view.transform.localEulerAngles.y, 0);

        // Closing the shop with the title click is expected to leave the view at endPos for 0.1 s
        // and then return it to its start by 0.3 s.
        new GameObject("Menu").AddComponent<ShopMenu>().OnTitleClick();
        UnityHost.Run(0.1f);
        Near(new Vector3(2f, 1f, 3f), view.transform.localPosition);
        UnityHost.Run(0.2f);
        Near(new Vector3(-5f, 0.5f, 4f), view.transform.localPosition);
    }
}
