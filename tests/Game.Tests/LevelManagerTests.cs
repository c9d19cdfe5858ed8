using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Dreamteck.Forever;
using GameAnalyticsSDK;
using UnityEngine;
using Xunit;
using static UnityEngine.UnityHost;
using static Xunit.Assert;
using static ApplicationManager;
using static CarType;
using static LevelType;

public class LevelManagerTests : IDisposable
{
    private ApplicationManager app;
    private LevelManager lm;
    private Runner runner;
    private GameObject player, on, off;
    private LevelFlowConfig config;
    private LevelFlow predef, random;
    private LevelSegment yellow;

    public LevelManagerTests()
    {
        Reset();
        PlayerPrefs.DeleteAll();
        foreach (var name in new[] { "OnConfigLoaded", "OnNextLevel" })
            typeof(ApplicationManager).GetField(name, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        config = new GameObject().AddComponent<LevelFlowConfig>();
        config.flowLength = 1;
        config.levelConfig = new LevelConfig { levelConfig = config, progressPerLevel = 4, levelsBeforeYellow = 2, levelsBeforeRed = 3,
            addYellowRoads = 1, addRedRoads = 1, redRoadStrat = 1, enemies = new() { new() { cars = new() { Bike, Bike } } } };
        yellow = new GameObject().AddComponent<LevelSegment>();
        predef = Flow("Predef", 1, Finish);
        random = Flow("Random", 3, Level).With("prefabFlow", new List<LevelFlow> { predef });
        random.GetPrefabFlow().Add(random);
        var holder = new GameObject().AddComponent<PlayerHolder>().With("player", player = Child(null, "Car"));
        player.transform.SetParent(holder.transform);
        runner = Child(holder.transform, "Runner").AddComponent<Runner>();
        var generator = new GameObject().AddComponent<LevelGenerator>();
        generator.playerLink = runner;
        generator.generateHolder.getGenerator = predef;
        Child(generator.transform, "Level");
        Child(generator.transform, "Finish");
        new GameObject().AddComponent<NewHaptic>().With("onButton", on = new GameObject()).With("offButton", off = new GameObject());
        app = new GameObject().AddComponent<ApplicationManager>().With("roundsList", new List<LevelFlow> { random })
            .With("config", new ApplicationConfig { abConfigVersion = "B", uiConfig = new ProgressConfig { label = World } });
        lm = new GameObject().AddComponent<LevelManager>().With("_generatorLink", generator)
            .With("predefFlow", new List<LevelFlow> { predef }).With("randomFlow", new List<LevelFlow> { random });
    }

    public void Dispose() => app.gameObject.SetActive(false);

    private static GameObject Child(Transform parent, string name)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent);
        return child;
    }

    private LevelFlow Flow(string name, int parts, LevelType type)
    {
        var flow = Child(null, name).AddComponent<LevelFlow>().With("yellowRoad", yellow).With("type", type)
            .With("parts", Enumerable.Repeat(new GameObject().AddComponent<LevelSegment>(), parts).ToList())
            .With("isFinishRound", type == Finish);
        flow.levelConfig = config;
        return flow;
    }

    private LevelGenerator Generator => lm.GetComponentInChildren<LevelGenerator>();

    private Transform Sequence(string name) => Generator.transform.Cast<Transform>().First(t => t.name == name);

    [Fact]
    public void ConfigLoadedHoldsPlayerThenStartsLevel()
    {
        PlayerPrefs.SetInt("TutorialCompleted", 1);
        int starts = 0;
        Action onStart = () => starts++;
        LevelManager.OnLevelStart += onStart;
        runner.motion.trackPosition = 5.0;
        Step(0.1f);
        Equal(0.0, runner.motion.trackPosition);
        Run(1.8f);
        False(lm.IsLevelStarted || player.activeSelf);
        Run(0.3f);
        True(player.activeSelf && starts == 1 && lm.IsLevelStarted && Sequence("Level").GetChild(0).gameObject.activeSelf);
        Run(0.6f);
        Equal(new object[] { GameAnalytics.SDK_VERSION, "B" }, Single(GameAnalytics.DesignEvents).fields.Values.Take(2));
        Equal((true, false), (on.activeSelf, off.activeSelf));
        LevelManager.OnLevelStart -= onStart;
    }

    private static CarsManager Cars(params CarType[] types) =>
        new GameObject().AddComponent<CarsManager>().With("carsSettings", types.Select(t => new CarConfig { type = t }).ToList());

    [Fact]
    public void NextLevelsTakePredefThenRandomFlows()
    {
        var cars = Cars(Car, Bike);
        int ready = 0;
        Run(2.2f);
        lm.GenerateNextLevel(() => ready++);
        lm.CheckCurrentEnemyCar();
        Empty(cars.Cars);
        Run(2.1f);
        var flow = Generator.generateHolder.getGenerator;
        Equal(("Predef(Clone)", 1, 1, false), (flow.name, ready, Sequence("Finish").childCount, Sequence("Level").gameObject.activeSelf));
        True(flow == runner.lateMotion.pathGenerator && config.levelConfig == lm.CurrentLevelConfig);
        lm.CheckCurrentEnemyCar();
        Equal((0, 2), (cars.Cars[Car].Count, cars.Cars[Bike].Count));

        lm.ChangeSpawnAhead(inGame: true);
        config.levelConfig.progressPerLevel = 0;
        new GameObject().AddComponent<PlayerManager>().gameObject.AddComponent<CheckpointManager>();
        PlayerManager.Instance.IncreaseLevelsComplete();
        Equal((2, 2, 1, 0), (Generator.graph.spawnDistance, app.CurrentLevel, CurrentPlayedWorld, CurrentPlayerWorldLevelStep));
        lm.GenerateNextLevel(() => ready++);
        Same(random, Generator.generateHolder.getGenerator);
        Equal((5, 2), (random.Lenght, random.Parts.Count(p => p == yellow)));
        Run(2.1f);
        Equal((2, 2, 0), (ready, Sequence("Level").childCount, Sequence("Finish").childCount));
        Equal(new[] { Finish, World, Finish, Level }, lm.GetUiFlowProgress(false).Select(p => p.type));

        (config.levelConfig.progressPerLevel, config.levelConfig.levelsBeforeYellow, config.levelConfig.levelsBeforeRed) = (4, 1, 2);
        PlayerPrefs.SetInt("CurrentPlayerWorldLevelStep", 2);
        Equal(5, lm.LevelAfterRestart());
        PlayerPrefs.SetInt("CurrentProgress", 4);
        Equal((7, 1, 2, -1, 3), (lm.LevelAfterRestart(), lm.GetCurrentWorld(false), lm.GetCurrentWorldLevel(false),
            lm.GetCurrentWorld(true), lm.GetCurrentWorldLevel(true)));
    }

    [Fact]
    public void UpdateFlowTypePicksTypeWithCars()
    {
        Cars(Car, Bike, Boss);
        new GameObject().AddComponent<Seq>().With("sequence", new List<CarSequence> { new() { Element = new() { Boss, Bike } } });
        var level = new LevelConfig();
        new LevelEnemy { cars = new() { Bike } }.Setup();
        level.UpdateFlowType();
        Equal(Bike, level.CurrentCarType);
        new LevelEnemy { cars = new() { Car, Boss } }.Setup();
        var picked = new HashSet<CarType>();
        for (int i = 0; i < 40; i++, picked.Add(level.CurrentCarType))
            level.UpdateFlowType();
        Equal(new[] { Car, Boss }, picked.Order());
    }
}

internal static class SceneFields
{
    public static T With<T>(this T target, string field, object value) where T : Component
    {
        SetField(target, field, value);
        return target;
    }
}
