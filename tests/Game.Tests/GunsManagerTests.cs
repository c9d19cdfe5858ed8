/*
 * Drives GunsManager on the host scene: one test unlocks guns over a saved list and then checks
 * what LevelSummary reports to analytics, the other steps a gun cooldown through its progress
 * events. Handlers go on the static events before the calls and come off before the asserts, so a
 * failing assert never leaves them attached for the next test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameAnalyticsSDK;
using UnityEngine;
using Xunit;
using static Xunit.Assert;
using static GunType;
using static SceneObjects;

public class GunsManagerTests
{
    [Fact]
    public void UnlockGunsAndLevelSummary()
    {
        // The save holds one entry in UNLOCKED_GUNS. Of the two unlocks only Minigun must be
        // raised, and coins must drop from the 1000 a fresh host holds to 700.
        HostScene(("UNLOCKED_GUNS", "[12]"));
        var unlocked = new List<GunType>();
        GunsManager.OnNewGunUnlocked += unlocked.Add;
        GunsManager.Instance.UnlockNewGun(Plasmagun);
        GunsManager.Instance.UnlockNewGun(Minigun);
        GunsManager.OnNewGunUnlocked -= unlocked.Add;
        Equal((Minigun, 700), (Single(unlocked), PlayerManager.Instance.Coins));
        Equal(new[] { Stock, Minigun }, GunsManager.Instance.GetForcedGuns());
        Equal("[12,19,4]", PlayerPrefs.GetString("UNLOCKED_GUNS"));

        var summary = new LevelSummary();
        // Before TutorialCompleted is saved the summary sends nothing. Once it is saved, one
        // level_summary:lose event carries level 1, guns_cost_left 1500 and the 700 coins left
        // after the unlocks.
        summary.SendLevelSummaryEvent(true);
        Empty(GameAnalytics.DesignEvents);
        PlayerPrefs.SetInt("TutorialCompleted", 1);
        summary.SendLevelSummaryEvent(false);
        var (name, fields) = Single(GameAnalytics.DesignEvents);
        Equal(("level_summary:lose", 1, 1500, 700), (name, fields["level"], fields["guns_cost_left"], fields["coins"]));
    }

    [Fact]
    public void CooldownBlocksGunThenFreesIt()
    {
        HostScene();
        var (selected, progress) = (new List<GunType>(), new List<(GunType, bool, float)>());
        Action<GunType, bool, float> onProgress = (type, on, value) => progress.Add((type, on, value));
        GunsManager.OnPlayerSelectActiveGun += selected.Add;
        GunsManager.OnCooldownProgress += onProgress;
        var manager = GunsManager.Instance;
        manager.SetGunOnCd(Minigun);
        manager.PlayerSelectedGun(Minigun);
        // Twelve seconds let the cooldown run out: eleven progress events at 0, 0.1 and on up to
        // 1.0 with the flag on, then one closing event with the flag off. The selection made
        // during the cooldown is dropped, not queued.
        UnityHost.Run(12f);
        Equal(Enumerable.Range(0, 11).Select(i => (Minigun, true, i / 10f)).Append((Minigun, false, 0f)), progress);
        Empty(selected);
        manager.PlayerSelectedGun(Minigun);
        Equal(Minigun, Single(selected));

        // RemoveGunsCd ends a running cooldown at once: only 0.05 s into Stock's cooldown it still
        // sends the closing (Stock, false, 0) and clears IsGunOnCd.
        manager.SetGunOnCd(Stock);
        UnityHost.Step(0.05f);
        manager.RemoveGunsCd();
        GunsManager.OnPlayerSelectActiveGun -= selected.Add;
        GunsManager.OnCooldownProgress -= onProgress;
        Equal((Stock, false, 0f), progress[^1]);
        False(manager.IsGunOnCd(Stock));
    }
}
