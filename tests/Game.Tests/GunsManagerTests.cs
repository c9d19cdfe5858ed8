using System;
using System.Collections.Generic;
using System.Linq;
using GameAnalyticsSDK;
using UnityEngine;
using Xunit;
using static UnityEngine.UnityHost;
using static Xunit.Assert;
using static GunType;

public class GunsManagerTests : IDisposable
{
    private List<GunType> unlocked = new(), selected = new();
    private List<(GunType, bool, float)> progress = new();

    public GunsManagerTests()
    {
        Reset();
        PlayerPrefs.DeleteAll();
    }

    public void Dispose()
    {
        GunsManager.OnNewGunUnlocked -= unlocked.Add;
        GunsManager.OnPlayerSelectActiveGun -= selected.Add;
        GunsManager.OnCooldownProgress -= OnProgress;
    }

    private void OnProgress(GunType type, bool on, float value) => progress.Add((type, on, value));

    private GunsManager Make()
    {
        new GameObject().AddComponent<GameAudioManager>().gameObject.AddComponent<SoundManager>().gameObject.AddComponent<PlayerManager>();
        var go = new GameObject();
        go.SetActive(false);
        var costs = new[] { (Stock, 0), (Minigun, 300), (Plasmagun, 1500), (ZBeam, 400) };
        go.AddComponent<GunsManager>()
            .With("allGuns", costs.Select(c => new GameObject().AddComponent<GunBase>().With("_type", c.Item1)).ToList())
            .With("_gunConfigs", costs.Select(c => new GunConfig { type = c.Item1, cost = c.Item2, cooldown = 2f,
                Progress = new GunProgress { Progress = c.Item2 / 8 } }).ToList());
        GunsManager.OnNewGunUnlocked += unlocked.Add;
        GunsManager.OnPlayerSelectActiveGun += selected.Add;
        GunsManager.OnCooldownProgress += OnProgress;
        go.SetActive(true);
        return go.GetComponent<GunsManager>();
    }

    [Fact]
    public void UnlockGunsAndLevelSummary()
    {
        var app = new GameObject().AddComponent<ApplicationManager>();
        PlayerPrefs.SetString("UNLOCKED_GUNS", "[12]");
        var manager = Make();
        manager.UnlockNewGun(Plasmagun);
        manager.UnlockNewGun(ZBeam);
        manager.UnlockNewGun(Minigun);
        Equal(new[] { Stock, Minigun }, unlocked.Intersect(manager.GetForcedGuns()));
        Equal("[12,19,4]", PlayerPrefs.GetString("UNLOCKED_GUNS"));

        var summary = new LevelSummary();
        summary.SendLevelSummaryEvent(true);
        Empty(GameAnalytics.DesignEvents);
        PlayerPrefs.SetInt("TutorialCompleted", 1);
        summary.SendLevelSummaryEvent(false);
        var (name, fields) = Single(GameAnalytics.DesignEvents);
        Equal(("level_summary:lose", 1, 1313, 700), (name, fields["level"], fields["guns_cost_left"], fields["coins"]));
        app.gameObject.SetActive(false);
    }

    [Fact]
    public void CooldownBlocksGunThenFreesIt()
    {
        var manager = Make();
        manager.SetGunOnCd(Minigun);
        manager.PlayerSelectedGun(Minigun);
        Run(1f, 0.05f);
        Equal((0, 5), (selected.Count, progress.Count));
        Run(1.5f, 0.05f);
        Equal(new[] { (Minigun, true, 1f), (Minigun, false, 0f) }, progress.Skip(10));
        manager.PlayerSelectedGun(Minigun);
        Equal(Minigun, Single(selected));

        manager.SetGunOnCd(Stock);
        Step(0.05f);
        manager.RemoveGunsCd();
        Equal((Stock, false, 0f), progress[^1]);
        False(manager.IsGunOnCd(Stock));
    }
}
