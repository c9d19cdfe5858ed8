/*
 * Runs the built scene for ten seconds and prints the level, coins, time scale and missions. It
 * then feeds three touch gestures, each followed by half a second of frames, and prints the
 * unlocked guns. Lines tagged [host] come from this runner, [game] from game events and state.
 */
using System;
using System.IO;
using System.Linq;
using HedgehogTeam.EasyTouch;
using UnityEngine;

// Unity's part: load the scene, run frames and pass on the player's touches; everything else is the game's code.
internal static class Program
{
    private static int Main()
    {
        // Set before the scene is built, pointing persistent data at a folder under the temp
        // directory.
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "car-shooter", "persistent"));
        // Handlers attach before GameScene.Build, so events raised while the scene wakes are
        // printed too; unscaled and scaled time differ once the time scale changes.
        LevelManager.OnLevelStart += () => Report($"LevelManager.OnLevelStart at {Time.unscaledTime:0.0} s (game time {Time.time:0.0} s)");
        PlayerManager.OnCoinsChanged += (coins, added) => Report($"PlayerManager.OnCoinsChanged: {coins} (+{added})");
        PlayerInputManager.OnShootActivated += on => Report("PlayerInputManager.OnShootActivated: " + on);
        PlayerInputManager.OnMoveStarted += () => Report("PlayerInputManager.OnMoveStarted");

        GameScene.Build();
        Host("scene built, running 10 s");
        UnityHost.Run(10f);
        Report($"level started: {LevelManager.Instance.IsLevelStarted}, coins: {PlayerManager.Instance.Coins}, time scale: {Time.timeScale}");
        foreach (MissionConfig mission in MissionManager.Instance.CurrentMissions)
            Report($"mission: {mission.hint} ({mission.value}/{mission.targetValue}, reward {mission.reward})");

        // Gesture positions lie inside the 1080 by 1920 screen set by GameScene.
        Feed("one-finger swipe", () => EasyTouch.RaiseSwipe(new Gesture { fingerIndex = 0, position = new Vector2(540f, 600f) }));
        Feed("two-finger touch start", () => EasyTouch.RaiseTouchStart2Fingers(new Gesture { fingerIndex = 1, position = new Vector2(700f, 1200f) }));
        Feed("two-finger touch up", () => EasyTouch.RaiseTouchUp2Fingers(new Gesture { fingerIndex = 1, position = new Vector2(700f, 1200f) }));
        Host("unlocked guns: " + string.Join(", ", GunsManager.Instance.UnlockedGuns.Select(g => g.ToString())));
        Host("done");
        return 0;
    }

    private static void Feed(string gesture, Action raise)
    {
        Host("feeds " + gesture);
        raise();
        UnityHost.Run(0.5f);
    }

    private static void Host(string line) => Console.WriteLine("[host] " + line);

    private static void Report(string line) => Console.WriteLine("[game] " + line);
}
