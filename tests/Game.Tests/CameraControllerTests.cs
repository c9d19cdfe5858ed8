/*
 * Tests for the camera controller singleton, run on a hosted scene. The constructor reads the
 * controller's private rotateRoot and rotateToTargetRoot transforms so that each test can check
 * positions the public API does not expose. The tests call the controller's public methods, run
 * the host for a set time and then compare timeScale, positions, angles and field of view against
 * fixed values.
 */
using UnityEngine;
using Xunit;
using static UnityEngine.UnityHost;
using static Xunit.Assert;
using static SceneObjects;

public class CameraControllerTests
{
    /// <summary>
    /// Taken from CameraController.Instance after HostScene, so every test in this class works on
    /// the controller of the hosted scene.
    /// </summary>
    private readonly CameraController controller;
    private readonly Camera camera;
    private readonly Transform root, target;

    public CameraControllerTests()
    {
        HostScene();
        controller = CameraController.Instance;
        (camera, root, target) = (controller.MainCamera, Field<Transform>(controller, "rotateRoot"), Field<Transform>(controller, "rotateToTargetRoot"));
    }

    /// <summary>
    /// Distance tolerance of 0.01 units, because after several simulated frames the positions are
    /// only close to the expected values and do not match them exactly.
    /// </summary>
    private static void Near(Vector3 expected, Vector3 actual) => True((expected - actual).magnitude < 0.01f);

    [Fact]
    public void ActionCameraAndSlowMo()
    {
        // The first Run, with no call before it, is expected to leave the game at 0.25 time scale
        // with the rotate root moved, so the controller starts an action camera by itself.
        Run(0.6f, 0.05f);
        Equal(0.25f, Time.timeScale);
        Near(new Vector3(-0.63f, 0.81f, 7.6f), root.localPosition);
        // UpdateActionCamera followed by another Run is expected to bring timeScale back to 1.
        controller.UpdateActionCamera();
        Run(0.6f, 0.05f);
        Equal(1f, Time.timeScale);

        controller.UpdateActionCamera();
        Run(0.6f, 0.05f);
        // SlowMoCamera after a second action camera is expected to end with normal time and the
        // root at a different offset once 2.5 s have passed.
        controller.SlowMoCamera();
        Run(2.5f, 0.05f);
        Equal(1f, Time.timeScale);
        Near(new Vector3(-0.94f, 0f, 5.4f), root.localPosition);
    }

    [Fact]
    public void StatesFollowShakeAndVisibility()
    {
        controller.HitPlayerCar(false);
        // One 0.05 s step after a hit is enough to move the camera off its local origin, and 2.5 s
        // later the shake must have died back to zero.
        Step(0.05f);
        NotEqual(Vector3.zero, camera.transform.localPosition);
        Run(2.5f, 0.05f);
        Near(Vector3.zero, camera.transform.localPosition);

        // Each tuple is a target position at depth 10 and whether it should count as visible. Only
        // (4.5, -1) is inside the view, and points at x 9 or y -6 are outside.
        foreach (var (x, y, visible) in new[] { (4.5f, -1f, true), (9f, 0f, false), (0f, -6f, false) })
        {
            target.position = new Vector3(x, y, 10f);
            Equal(visible, controller.IsVisibleToCamera(target));
        }

        controller.SetCameraState(CameraState.MoveToObject);
        // After 2.1 s in MoveToObject the target root is expected to have settled at (2, 4, 6)
        // with yaw 0 and a 45 degree field of view.
        Run(2.1f, 0.05f);
        Near(new Vector3(2f, 4f, 6f), target.localPosition);
        Equal((0, 45), (Mathf.RoundToInt(target.localEulerAngles.y), Mathf.RoundToInt(camera.fieldOfView)));

        var car = new GameObject().transform;
        car.localPosition = new Vector3(5f, 3f, -5f);
        // force: true is passed when switching to Follow, because the state was just set to
        // MoveToObject.
        controller.SetCameraState(CameraState.Follow, force: true);
        // Forty 0.05 s steps give 2 s of follow updates. The root is expected to take the car's y
        // and z (3, -5) but to stay at x 0, with the camera facing +x.
        for (int i = 0; i < 40; i++, Step(0.05f))
            controller.UpdateFollowCamera(car, 1f);
        Near(new Vector3(0f, 3f, -5f), root.localPosition);
        True(Vector3.Dot(camera.transform.forward, Vector3.right) > 0.99f);
        // With follow turned off, one more update is still expected to leave the camera above its
        // root.
        controller.SetCameraFollow(false);
        controller.UpdateFollowCamera(car, 1f);
        True(camera.transform.localPosition.y > 0f);
    }
}
