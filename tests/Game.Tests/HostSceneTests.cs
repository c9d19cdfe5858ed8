using System;
using System.Reflection;
using UnityEngine;
using Xunit;

public class HostSceneTests
{
    [Fact]
    public void HostSceneStartsTheLevelWithCoinsAndMissions()
    {
        UnityHost.Reset();
        PlayerPrefs.DeleteAll();
        ClearConfigEvents();
        int starts = 0;
        Action onStart = () => starts++;
        LevelManager.OnLevelStart += onStart;

        var scene = GameScene.Build();
        UnityHost.Run(1f);
        Assert.False(LevelManager.Instance.IsLevelStarted);
        UnityHost.Run(9f);

        LevelManager.OnLevelStart -= onStart;
        Assert.True(LevelManager.Instance.IsLevelStarted);
        Assert.Equal(1, starts);
        Assert.Equal(1000, PlayerManager.Instance.Coins);
        var missions = MissionManager.Instance.CurrentMissions;
        Assert.Equal(3, missions.Count);
        Assert.All(missions, m => Assert.True(m.reward == 100 && m.targetValue > 0 && m.value == 0 && !m.completed));
        Assert.NotNull(LevelManager.Instance.GetComponentInChildren<Dreamteck.Forever.LevelSegment>());
        scene.ForEach(root => root.SetActive(false));
        ClearConfigEvents();
    }

    // LevelManager subscribes in Awake and never lets go, as in the game.
    private static void ClearConfigEvents()
    {
        foreach (var name in new[] { "OnConfigLoaded", "OnNextLevel" })
            typeof(ApplicationManager).GetField(name, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
    }
}
