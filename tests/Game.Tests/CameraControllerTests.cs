using static SceneObjects;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static UnityEngine.UnityHost;
using static Xunit.Assert;

public class CameraControllerTests
{
    private Camera camera;
    private Transform root, target;
    private CameraController controller;

    public CameraControllerTests()
    {
        Reset();
        PlayerPrefs.DeleteAll();
        new GameObject().AddComponent<TimeScaleManager>();
        var go = new GameObject();
        go.SetActive(false);
        controller = go.AddComponent<CameraController>().Set("mainCamera", camera = go.AddComponent<Camera>())
            .Set("rotateRoot", root = new GameObject().transform).Set("rotateToTargetRoot", target = new GameObject().transform)
            .Set("fakeRotate", new GameObject().transform).Set("followRotateSpeed", 5f).Set("_cameraStateConfigs", new List<CameraStateConfig>
            {
                new() { type = CameraState.MoveToObject, transitionSpeed = 0.5f, posOuput = new Vector3(2f, 4f, 6f), rotateInput = new Vector3(0f, 30f, 0f), fovOuput = 40f },
                new() { type = CameraState.Follow, posOuput = new Vector3(0f, 3f, -5f) }
            });
        foreach (var name in new[] { "slowMoDownTime", "slowMoUpTime", "nextCarDelaySlowMo", "hitOffset", "hitOffsetTime" })
            controller.Set(name, 0.5f);
        foreach (var name in new[] { "slowMoDownCurve", "slowMoUpCurve", "posCurve", "rotateCurve" })
            controller.Set(name, AnimationCurve.Linear(0f, 0f, 1f, 1f));
        go.SetActive(true);
    }

    private static void Near(Vector3 expected, Vector3 actual) => True((expected - actual).magnitude < 0.01f);

    [Fact]
    public void ActionCameraAndSlowMo()
    {
        Run(0.6f, 0.05f);
        Equal(0.25f, Time.timeScale);
        Near(new Vector3(-0.63f, 0.81f, 7.6f), root.localPosition);
        controller.UpdateActionCamera();
        Run(0.6f, 0.05f);
        Equal(1f, Time.timeScale);

        controller.UpdateActionCamera();
        Run(0.6f, 0.05f);
        controller.SlowMoCamera();
        Run(2.5f, 0.05f);
        Equal(1f, Time.timeScale);
        Near(new Vector3(-0.94f, 0f, 5.4f), root.localPosition);
    }

    [Fact]
    public void StatesFollowShakeAndVisibility()
    {
        controller.HitPlayerCar(false);
        Step(0.05f);
        NotEqual(Vector3.zero, camera.transform.localPosition);
        Run(2.5f, 0.05f);
        Near(Vector3.zero, camera.transform.localPosition);

        foreach (var (x, y, visible) in new[] { (4.5f, -1f, true), (6f, 0f, false), (0f, -6f, false) })
        {
            target.position = new Vector3(x, y, 10f);
            Equal(visible, controller.IsVisibleToCamera(target));
        }

        controller.SetCameraState(CameraState.MoveToObject);
        Run(2.1f, 0.05f);
        Near(new Vector3(2f, 4f, 6f), target.localPosition);
        Equal((30, 40), (Mathf.RoundToInt(target.localEulerAngles.y), Mathf.RoundToInt(camera.fieldOfView)));

        var car = new GameObject().transform;
        car.localPosition = new Vector3(5f, 3f, -5f);
        controller.SetCameraState(CameraState.Follow, force: true);
        for (int i = 0; i < 40; i++, Step(0.05f))
            controller.UpdateFollowCamera(car, 1f);
        Near(new Vector3(0f, 3f, -5f), root.localPosition);
        True(Vector3.Dot(camera.transform.forward, Vector3.right) > 0.99f);
        controller.SetCameraFollow(false);
        controller.UpdateFollowCamera(car, 1f);
        True(camera.transform.localPosition.y > 0f);
    }
}
