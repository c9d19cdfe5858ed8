/*
 * Runs the host scene over simulated frames to check how long it holds the player before
 * LevelManager starts the level, what a started level brings (coins, missions, one analytics
 * event), and how an enemy car enters once the level has started.
 */
using System;
using System.Linq;
using Dreamteck.Forever;
using GameAnalyticsSDK;
using UnityEngine;
using Xunit;
using static SceneObjects;

public class HostSceneTests
{
    [Fact]
    public void HostSceneHoldsThePlayerThenStartsTheLevelWithCoinsAndMissions()
    {
        int starts = 0;
        Action onStart = () => starts++;
        LevelManager.OnLevelStart += onStart;
        HostScene(("TutorialCompleted", 1));
        var runner = UnityEngine.Object.FindObjectOfType<Runner>();
        runner.motion.trackPosition = 5.0;
        var vibroOn = NewHaptic.buttons.transform.GetChild(0).gameObject;
        vibroOn.SetActive(false);
        // After one second the level has not started: the runner's track position, set to 5, is
        // back at 0 and the player object is still inactive.
        UnityHost.Run(1f);
        Assert.Equal((0.0, false, false), (runner.motion.trackPosition, LevelManager.Instance.IsLevelStarted, PlayerMotion.Instance.gameObject.activeSelf));
        // Ten seconds in all are enough for the start. The vibration button switched off above
        // must be active again, and OnLevelStart must have been raised exactly once.
        UnityHost.Run(9f);

        LevelManager.OnLevelStart -= onStart;
        Assert.True(LevelManager.Instance.IsLevelStarted && PlayerMotion.Instance.gameObject.activeSelf && vibroOn.activeSelf);
        Assert.Equal(1, starts);
        Assert.True(LevelManager.Instance.GetComponentInChildren<LevelSegment>().gameObject.activeSelf);
        Assert.Equal(new object[] { GameAnalytics.SDK_VERSION, "A" }, Assert.Single(GameAnalytics.DesignEvents).fields.Values.Take(2));
        Assert.Equal(1000, PlayerManager.Instance.Coins);
        var missions = MissionManager.Instance.CurrentMissions;
        Assert.Equal(3, missions.Count);
        Assert.All(missions, m => Assert.True(m.reward == 100 && m.targetValue > 0 && m.value == 0 && !m.completed));
    }

    [Fact]
    public void AnEnemyCarMovesInWhenTheLevelStarts()
    {
        HostScene();
        // CarHealth gets both collider animators and a tutorial holder before the car view is
        // built from it. The view's offsetMove is (0.1, 0.2).
        var health = Add<CarHealth>();
        (health.leftColliderAnimator, health.rightColliderAnimator) = (Add<Animator>(), Add<Animator>());
        health.rocketTutorialHolder = new GameObject();
        var car = Add<CarEnemy>();
        car.CreateCarView(Add<CarViewBase>().Set("offsetMove", new Vector2(0.1f, 0.2f)), health);
        // Steps at 60 frames a second until the level starts, then runs 180 more frames (three
        // seconds), keeping the largest distance of the car from y = 0.2.
        while (!LevelManager.Instance.IsLevelStarted)
            UnityHost.Step(1f / 60f);
        float farthest = 0f;
        for (int i = 0; i < 180; i++, UnityHost.Step(1f / 60f))
            farthest = Mathf.Max(farthest, Mathf.Abs(car.transform.position.y - 0.2f));
        // The car must end back at y = 0.2 after straying between 0.01 and 1 from it, with the
        // tutorial holder hidden and LeftColliderAnimate played on the left animator.
        Assert.Equal((0.2f, false, "LeftColliderAnimate"), (car.transform.position.y, health.rocketTutorialHolder.activeSelf, health.leftColliderAnimator.playedState));
        Assert.InRange(farthest, 0.01f, 1f);
    }
}
