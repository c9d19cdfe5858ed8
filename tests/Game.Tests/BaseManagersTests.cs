using System.Collections.Generic;
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;
using Xunit;

public class BaseManagersTests
{
    public BaseManagersTests()
    {
        UnityHost.Reset();
        PlayerPrefs.DeleteAll();
    }

    private static Camera MakeResizedCamera(out Camera resized)
    {
        var cameraObject = new GameObject("Main Camera");
        cameraObject.SetActive(false);
        var camera = cameraObject.AddComponent<Camera>();
        camera.orthographicSize = 5f;
        var resize = cameraObject.AddComponent<CameraResize>();
        UnityHost.SetField(resize, "MainCamera", camera);
        UnityHost.SetField(resize, "adaptPosition", 1);
        Camera raised = null;
        System.Action<Camera> onResized = c => raised = c;
        CameraResize.OnCameraResized += onResized;
        cameraObject.SetActive(true);
        UnityHost.Step(0.02f);
        CameraResize.OnCameraResized -= onResized;
        resized = raised;
        return camera;
    }

    [Fact]
    public void CameraResizeFitsANotchedScreen()
    {
        UnityHost.SetScreen(1080, 1920);
        UnityHost.SetSafeArea(new Rect(0f, 0f, 1080f, 1800f));

        var camera = MakeResizedCamera(out var resized);

        Assert.Same(camera, resized);
        Assert.Equal(120f, camera.orthographicSize, 3);
        Assert.Equal(new Vector3(0f, 20f * (2f - 1920f / 1080f) / 2f - 15f, -9f), camera.transform.localPosition);
    }

    [Fact]
    public void CameraResizeKeepsDefaultsWithoutANotch()
    {
        var camera = MakeResizedCamera(out var resized);

        Assert.Same(camera, resized);
        Assert.Equal(5f, camera.orthographicSize);
    }

    [Fact]
    public void CurvesManagerFindsCurveByIdOrFallsBackToFirst()
    {
        var manager = new GameObject("Curves").AddComponent<CurvesManager>();
        var first = AnimationCurve.Linear(0f, 0f, 1f, 1f);
        var slow = AnimationCurve.Linear(0f, 0f, 1f, 0.25f);
        UnityHost.SetField(manager, "curves", new List<CurvesManager.CurveWithId>
        {
            new CurvesManager.CurveWithId { id = "fast", curve = first },
            new CurvesManager.CurveWithId { id = "slow", curve = slow },
        });

        Assert.Same(manager, CurvesManager.Instance);
        Assert.Same(slow, CurvesManager.Instance.GetCurveById("slow"));
        Assert.Same(first, CurvesManager.Instance.GetCurveById("missing"));
    }

    [Fact]
    public void ShopBlockerFindsTheBlockerSiblingAndToggles()
    {
        var root = new GameObject("Shop");
        new GameObject("Title").transform.SetParent(root.transform);
        var blocker = new GameObject("Blocker");
        blocker.AddComponent<Image>();
        blocker.transform.SetParent(root.transform);
        var shop = new GameObject("ShopBlocker");
        shop.transform.SetParent(root.transform);
        shop.AddComponent<ShopBlocker>();

        Assert.False(blocker.activeSelf);
        ShopBlocker.Instance.BlockUI(true);
        Assert.True(blocker.activeSelf);
        ShopBlocker.Instance.BlockUI(false);
        Assert.False(blocker.activeSelf);
    }

    [Fact]
    public void ShopBlockerFallsBackToTheParentsFirstChild()
    {
        var root = new GameObject("Shop");
        var first = new GameObject("Fade");
        first.AddComponent<Image>();
        first.transform.SetParent(root.transform);
        var shop = new GameObject("ShopBlocker");
        shop.transform.SetParent(root.transform);
        shop.AddComponent<ShopBlocker>();

        Assert.False(first.activeSelf);
    }

    [Fact]
    public void AtlasManagerReturnsSpritesByNameFromBothAtlases()
    {
        var manager = new GameObject("Atlases").AddComponent<AtlasManager>();
        var ui = new SpriteAtlas();
        var upgrades = new SpriteAtlas();
        var coin = new Sprite { name = "coin" };
        var armor = new Sprite { name = "armor" };
        UnityHost.SetField(ui, "sprites", new[] { new Sprite { name = "gem" }, coin });
        UnityHost.SetField(upgrades, "sprites", new[] { armor });
        UnityHost.SetField(manager, "uiAtlas", ui);
        UnityHost.SetField(manager, "upgradesAtlas", upgrades);

        Assert.Same(coin, AtlasManager.Instance.GetUISprite("coin"));
        Assert.Same(armor, AtlasManager.Instance.GetUpgradeSprite("armor"));
        Assert.Null(AtlasManager.Instance.GetUISprite("armor"));
    }

    [Fact]
    public void SoundAndMusicDefaultOnAreSavedAndRaised()
    {
        var manager = new GameObject("Sound").AddComponent<SoundManager>();
        bool? sound = null, music = null;
        System.Action<bool> onSound = v => sound = v, onMusic = v => music = v;
        SoundManager.OnSoundOn += onSound;
        SoundManager.OnMusicOn += onMusic;

        Assert.Same(manager, SoundManager.Instance);
        Assert.True(SoundManager.IsSoundOn);
        Assert.True(SoundManager.IsMusicOn);
        SoundManager.IsSoundOn = false;
        SoundManager.IsMusicOn = false;

        SoundManager.OnSoundOn -= onSound;
        SoundManager.OnMusicOn -= onMusic;
        Assert.False(sound);
        Assert.False(music);
        Assert.Equal(0, PlayerPrefs.GetInt("soundOn", 1));
        Assert.Equal(0, PlayerPrefs.GetInt("musicOn", 1));
        Assert.False(SoundManager.IsSoundOn);
    }

    [Fact]
    public void CheckInternetShowsTheErrorOnlyWhenNotReachable()
    {
        var managerObject = new GameObject("Internet");
        managerObject.SetActive(false);
        var manager = managerObject.AddComponent<InternetReachability>();
        var blocker = new GameObject("Blocker").AddComponent<Image>();
        var hint = new GameObject("Hint").AddComponent<Text>();
        UnityHost.SetField(manager, "blocker", blocker);
        UnityHost.SetField(manager, "hintText", hint);
        managerObject.SetActive(true);

        Assert.False(blocker.gameObject.activeSelf);
        Assert.True(InternetReachability.Instance.CheckInternet());
        Assert.False(blocker.gameObject.activeSelf);

        Application.internetReachability = NetworkReachability.NotReachable;
        Assert.False(InternetReachability.Instance.CheckInternet());
        Assert.True(blocker.gameObject.activeSelf);
        Assert.True(hint.gameObject.activeSelf);
    }
}
