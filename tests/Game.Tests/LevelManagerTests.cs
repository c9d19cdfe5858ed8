/*
 * Walks LevelManager through one session: the tutorial level from the loaded config, a predefined
 * finish round, random rounds, then worlds up to the fourth, and checks that a reload of that save
 * gives the same restart level. Started runs ten simulated seconds and returns the flow the
 * generator built. Pass raises the completed-level count and requests the next level, which must
 * not have started yet. A second test checks how LevelConfig picks its car type from the enemies
 * set up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dreamteck.Forever;
using UnityEngine;
using Xunit;
using static Xunit.Assert;
using static ApplicationManager;
using static CarType;
using static LevelType;
using static SceneObjects;

public class LevelManagerTests
{
    private static LevelManager Manager => LevelManager.Instance;

    private static LevelGenerator Generator => Manager.GetComponentInChildren<LevelGenerator>();

    /// <summary>
    /// Returns the generator's child with the given name; First throws when no such child exists.
    /// </summary>
    private static Transform Sequence(string name) => Generator.transform.Cast<Transform>().First(t => t.name == name);

    // Runs the frames till the level has started; the flow it started.
    private static LevelFlow Started()
    {
        UnityHost.Run(10f);
        True(Manager.IsLevelStarted);
        return Generator.generateHolder.getGenerator;
    }

    private static void Pass(Action onReady)
    {
        // The completed count is raised before GenerateNextLevel, so the next level is built for
        // the new player level.
        PlayerManager.Instance.IncreaseLevelsComplete();
        Manager.GenerateNextLevel(onReady);
        False(Manager.IsLevelStarted);
    }

    [Fact]
    public void LevelsPassFromTheConfigLoadedStartThroughPredefThenRandomFlows()
    {
        HostScene();
        var cars = CarsManager.Instance.Cars;
        Equal(("Tutorial", 1, 3), (Started().name, PlayerManager.PlayerLevel, Manager.GetUiFlowProgress(false).Count));
        int ready = 0;
        CheckpointManager.currentCheckpoint = new GameObject().transform;
        Manager.ChangeSpawnAhead(inGame: true);
        Pass(() => ready++);
        Equal((2, 4, 1, true, 2), (PlayerManager.PlayerLevel, CurrentProgress, CurrentPlayerWorldLevelStep, IsTutorialCompleted, Generator.graph.spawnDistance));
        Null(CheckpointManager.currentCheckpoint);
        // CheckCurrentEnemyCar registers no cars before the new level starts. After the start it
        // finds one car and one bike.
        Manager.CheckCurrentEnemyCar();
        Empty(cars);
        var flow = Started();
        Equal(("FinishRound(Clone)", 1, 2, false), (flow.name, ready, Sequence("Finish").childCount, Sequence("Level").gameObject.activeSelf));
        True(flow == Generator.playerLink.lateMotion.pathGenerator);
        Manager.CheckCurrentEnemyCar();
        Equal((1, 1, 0), (cars[Car].Count, cars[Bike].Count, cars[Boss].Count));

        Pass(() => ready++);
        flow = Started();
        Equal(("RandomRound(Clone)", 7, 2, 2), (flow.name, flow.Lenght, ready, Sequence("Level").childCount));
        Equal(new[] { Level, Finish, World, Finish, Level }, Manager.GetUiFlowProgress(false).Select(p => p.type));
        // The bool argument changes the reading: false gives world 0, level 2; true gives world 1,
        // level 3.
        Equal((1, 0, 2, 1, 3), (Manager.LevelAfterRestart(), Manager.GetCurrentWorld(false), Manager.GetCurrentWorldLevel(false),
            Manager.GetCurrentWorld(true), Manager.GetCurrentWorldLevel(true)));
        // Through world 3 in one session: the roads added to the rounds built so far are not counted twice.
        for (; CurrentPlayedWorld < 4; Started())
            Pass(null);
        // Pass(null) shows a null ready callback is accepted. The 16 reached here must match the
        // value after the reload below.
        Equal(16, Manager.LevelAfterRestart());

        // The reload uses the state the loop reached. ready keeps counting across it, and reaching
        // exactly 3 after one more level shows that callbacks given before the reload do not fire
        // again.
        HostScene(("PlayerLevel", 13), ("CurrentPlayedWorld", 4), ("CurrentProgress", 48));
        Started();
        Equal(16, Manager.LevelAfterRestart());
        Manager.GenerateNextLevel(() => ready++);
        flow = Started();
        Equal(("RandomRound(Clone)", 2, 2, 3, 5, 3), (flow.name, flow.Parts.Count(p => p.name == "YellowRoad"), flow.Parts.Count(p => p.name == "RedRoad"), ready,
            Manager.GetUiFlowProgress(false).Count, Field<List<LevelFlow>>(Manager, "randomFlow")[0].Lenght));
    }

    [Fact]
    public void UpdateFlowTypePicksTypeWithCars()
    {
        HostScene();
        var level = new LevelConfig();
        // Setup registers the enemy cars that UpdateFlowType draws from; with Bike alone the pick
        // is Bike.
        new LevelEnemy { cars = new() { Bike } }.Setup();
        level.UpdateFlowType();
        Equal(Bike, level.CurrentCarType);
        new LevelEnemy { cars = new() { Car, Boss } }.Setup();
        var picked = new HashSet<CarType>();
        // Forty draws with Car and Boss set up must hit both types and no other.
        for (int i = 0; i < 40; i++, picked.Add(level.CurrentCarType))
            level.UpdateFlowType();
        Equal(new[] { Car, Boss }, picked.Order());
    }
}
