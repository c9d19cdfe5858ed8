/*
 * Raises EasyTouch gestures at PlayerInputManager and records its static events, then drives
 * CursorManager with a main camera and a car collider. Listen always unhooks the shared handlers
 * before hooking them. Each test copies the list before Listen(false), because Listen also clears
 * it.
 */
using System;
using System.Collections.Generic;
using HedgehogTeam.EasyTouch;
using UnityEngine;
using Xunit;

public class PlayerInputAndCursorTests
{
    public PlayerInputAndCursorTests()
    {
        UnityHost.Reset();
        PlayerPrefs.DeleteAll();
    }

    /// <summary>
    /// Shared by both tests. The handlers are single static instances, so -= removes exactly the
    /// delegate += added.
    /// </summary>
    private static readonly List<string> raised = new List<string>();
    private static readonly Action<bool> onShoot = on => raised.Add("shoot " + on);
    private static readonly Action onMove = () => raised.Add("move");

    private static void Listen(bool on)
    {
        raised.Clear();
        PlayerInputManager.OnShootActivated -= onShoot;
        PlayerInputManager.OnMoveStarted -= onMove;
        if (on)
        {
            PlayerInputManager.OnShootActivated += onShoot;
            PlayerInputManager.OnMoveStarted += onMove;
        }
    }

    /// <summary>
    /// Builds a gesture carrying only the finger index the manager filters on.
    /// </summary>
    private static Gesture F(int finger) => new Gesture { fingerIndex = finger };

    [Fact]
    public void TwoFingerTouchShootsAndSwipeMoves()
    {
        new GameObject("Input").AddComponent<PlayerInputManager>();
        Listen(true);

        // With finger 1, a two-finger touch turns shooting on, and either the release or the
        // cancel turns it off. A swipe with finger 0 starts a move.
        EasyTouch.RaiseTouchStart2Fingers(F(1));
        EasyTouch.RaiseTouchUp2Fingers(F(1));
        EasyTouch.RaiseTouchStart2Fingers(F(1));
        EasyTouch.RaiseCancel2Fingers(F(1));
        EasyTouch.RaiseSwipe(F(0));

        var got = raised.ToArray();
        Listen(false);
        Assert.Equal(new[] { "shoot True", "shoot False", "shoot True", "shoot False", "move" }, got);
    }

    [Fact]
    public void OtherFingersAndADisabledManagerAreIgnored()
    {
        var input = new GameObject("Input").AddComponent<PlayerInputManager>();
        Listen(true);

        // Two-finger events with fingers 0 and 2, and a swipe with finger 1, are ignored. Once the
        // object is inactive, even the accepted fingers raise nothing.
        EasyTouch.RaiseTouchStart2Fingers(F(0));
        EasyTouch.RaiseTouchUp2Fingers(F(2));
        EasyTouch.RaiseSwipe(F(1));
        input.gameObject.SetActive(false);
        EasyTouch.RaiseSwipe(F(0));
        EasyTouch.RaiseTouchStart2Fingers(F(1));

        var got = raised.ToArray();
        Listen(false);
        Assert.Empty(got);
    }

    private static CursorManager MakeCursor(out RectTransform cursor, out RectTransform pointer)
    {
        // Tagged MainCamera so that Camera.main finds it.
        var camera = new GameObject("Main Camera").AddComponent<Camera>();
        camera.tag = "MainCamera";
        camera.farClipPlane = 20f;
        var go = new GameObject("Cursor");
        // The object stays inactive until the cursor and pointer fields are set, so the manager
        // wakes with both in place.
        go.SetActive(false);
        var manager = go.AddComponent<CursorManager>();
        cursor = new GameObject("Circle").AddComponent<RectTransform>();
        pointer = new GameObject("Triangle").AddComponent<RectTransform>();
        UnityHost.SetField(manager, "cursor", cursor);
        UnityHost.SetField(manager, "pointer", pointer);
        go.SetActive(true);
        return manager;
    }

    [Fact]
    public void CursorShowsHidesAndBouncesOnShoot()
    {
        var manager = MakeCursor(out var cursor, out var pointer);

        manager.SwipeStart(true);
        Assert.True(manager.IsCursorEnabled && cursor.gameObject.activeSelf && pointer.gameObject.activeSelf);
        manager.SwipeStart(false);
        Assert.False(manager.IsCursorEnabled || cursor.gameObject.activeSelf || pointer.gameObject.activeSelf);

        // The bounce scales the cursor to about 1.5 at 0.1 s, and back to exactly one by 0.25 s.
        manager.BounceCursorOnShoot();
        UnityHost.Run(0.1f);
        Assert.Equal(1.5f, cursor.localScale.x, 2);
        UnityHost.Run(0.15f);
        Assert.Equal(Vector3.one, cursor.localScale);
    }

    [Fact]
    public void CursorMovesTowardTheCarUnderTheTouchAndHidesWithoutOne()
    {
        var manager = MakeCursor(out var cursor, out var pointer);
        // With the camera 10 units back, the car at (2, 1, 0) is in view. The touch names the
        // car's object as picked.
        Camera.main.transform.position = new Vector3(0f, 0f, -10f);
        var car = new GameObject("Car").AddComponent<BoxCollider>();
        car.gameObject.layer = LayerMask.NameToLayer("Car");
        car.transform.position = new Vector3(2f, 1f, 0f);
        car.size = new Vector3(2f, 2f, 2f);
        var touch = new Gesture { position = new Vector2(360f, 640f), pickedObject = car.gameObject };

        manager.UpdateCursorPosition(touch);

        // The car's point (2, 1, 0) maps to (2, 0), the touch to (0, 0).
        Assert.True(cursor.gameObject.activeSelf && pointer.gameObject.activeSelf);
        // The cursor lands at 0.05 on x and 0 on y, with the pointer at the same spot and turned
        // to 0 degrees.
        Assert.Equal(0.05f, cursor.localPosition.x, 4);
        Assert.Equal(0f, cursor.localPosition.y, 4);
        Assert.Equal(cursor.localPosition, pointer.localPosition);
        Assert.Equal(0f, Mathf.DeltaAngle(0f, pointer.localRotation.eulerAngles.z), 2);

        // Off the Car layer the picked object no longer counts, and both cursor parts are hidden.
        car.gameObject.layer = 0;
        manager.UpdateCursorPosition(touch);
        Assert.False(cursor.gameObject.activeSelf || pointer.gameObject.activeSelf);
    }
}
