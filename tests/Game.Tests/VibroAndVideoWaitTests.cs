/*
 * Tests the vibration toggle button and the rewarded-video wait button. They use a fake haptics
 * manager and a fake ad API whose readiness and shown placements the tests control. The vibration
 * test flips the saved setting twice and checks the icon, root visibility and haptic output. The
 * video tests check the loading state, showing once the ad is ready, giving up after
 * GlobalConfig.waitVideoDelay and stopping when disabled.
 */
using MoreMountains.NiceVibrations;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class VibroAndVideoWaitTests
{
    public VibroAndVideoWaitTests()
    {
        UnityHost.Reset();
        PlayerPrefs.DeleteAll();
    }

    [Fact]
    public void VibroClickFlipsSavedSettingIconRootAndHaptics()
    {
        // The object stays inactive until its fields are injected. Activating it should then show
        // the on sprite, since DeleteAll removed any saved setting.
        Sprite on = new Sprite(), off = new Sprite();
        var helpers = new GameObject("UIHelpers").AddComponent<UIHelpers>();
        UnityHost.SetField(helpers, "vibroOn", on);
        UnityHost.SetField(helpers, "vibroOff", off);
        var go = new GameObject("Vibro");
        go.SetActive(false);
        var vibro = go.AddComponent<VibroController>();
        var image = go.AddComponent<Image>();
        var root = new GameObject("Root").AddComponent<RectTransform>();
        UnityHost.SetField(vibro, "_image", image);
        UnityHost.SetField(vibro, "disableRoot", root);
        go.SetActive(true);
        Assert.Same(on, image.sprite);

        vibro.OnVibroChangeClick();
        // With vibration off, PlayVibro must leave HapticCount at zero.
        VibroController.PlayVibro(HapticTypes.Success);
        Assert.Equal(0, PlayerPrefs.GetInt("vibroOn", 1));
        Assert.Same(off, image.sprite);
        Assert.False(root.gameObject.activeSelf);
        Assert.Equal(0, MMVibrationManager.HapticCount);

        vibro.OnVibroChangeClick();
        // Switching back on lets the same call reach the haptics manager.
        VibroController.PlayVibro(HapticTypes.Success);
        Assert.Same(on, image.sprite);
        Assert.True(root.gameObject.activeSelf);
        Assert.Equal(HapticTypes.Success, MMVibrationManager.LastHaptic);
    }

    private static VideoWait MakeVideoWait(out Button button, out GameObject normal, out GameObject loading)
    {
        var go = new GameObject("Video");
        var wait = go.AddComponent<VideoWait>();
        button = go.AddComponent<Button>();
        normal = new GameObject("Normal");
        loading = new GameObject("Loading");
        // Loading starts hidden, so the later asserts show the wait toggling it on and off.
        loading.SetActive(false);
        UnityHost.SetField(wait, "mainButton", button);
        UnityHost.SetField(wait, "normalImage", normal.transform);
        UnityHost.SetField(wait, "loadingImage", loading.transform);
        return wait;
    }

    [Fact]
    public void VideoWaitLoadsThenShowsTheAdAndRestoresTheButton()
    {
        var wait = MakeVideoWait(out var button, out var normal, out var loading);

        wait.CheckPlacement("win");
        UnityHost.Run(1f);
        // While the ad is not ready, the button stays disabled with the loading image shown.
        Assert.True(!button.interactable && !normal.activeSelf && loading.activeSelf);

        _AD.API.SetReady(true);
        // One step after readiness is enough to show the pending "win" placement. "lose" then
        // shows at once because the ad is already ready.
        UnityHost.Step(0.02f);
        wait.CheckPlacement("lose");
        Assert.Equal(new[] { "win", "lose" }, _AD.API.ShownPlacements);
        Assert.True(button.interactable && normal.activeSelf && !loading.activeSelf);
    }

    [Fact]
    public void VideoWaitGivesUpAfterTheDelayAndStopsWhenDisabled()
    {
        var wait = MakeVideoWait(out var button, out var normal, out var loading);
        wait.CheckPlacement("win");
        UnityHost.Run(GlobalConfig.waitVideoDelay - 0.1f);
        Assert.True(loading.activeSelf);
        UnityHost.Run(0.2f);
        // Just past the delay, the wait gives up and restores the button without showing anything.
        Assert.True(button.interactable && normal.activeSelf && !loading.activeSelf);

        wait.CheckPlacement("win");
        // Disabling the object mid-wait restores the button at once and ends the wait, so a later
        // ready ad is never shown.
        wait.gameObject.SetActive(false);
        Assert.True(button.interactable && normal.activeSelf && !loading.activeSelf);
        _AD.API.SetReady(true);
        UnityHost.Run(GlobalConfig.waitVideoDelay + 1f);
        Assert.Empty(_AD.API.ShownPlacements);
    }
}
