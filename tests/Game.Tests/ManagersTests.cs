using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static SceneObjects;

public class ManagersTests
{
	private PlayerManager player;

	public ManagersTests()
	{
		UnityHost.Reset();
		PlayerPrefs.DeleteAll();
		player = Add<PlayerManager>();
	}

	[Fact]
	public void PresetsFollowTheLocation()
	{
		PlayerPrefs.SetInt("CurrentLocation", 2);
		var checkpoints = Add<CheckpointManager>();
		var presets = Off<PresetManager>();
		var colors = new[] { new Color(0.5f, 0.6f, 0.7f), new Color(0.2f, 0.8f, 0.4f) };
		var list = colors.Select((c, i) => new ColorPreset { Location = (LocationType)i, botColor = c, CarBodyAssets = { { c, null } } }).ToList();
		var configs = Enumerable.Range(0, 3).Select(i => new LocationConfig
			{ Location = (LocationType)i, NextLocation = (LocationType)(i + 1), LevelToAppear = i * 2, PortalPicture = new Sprite() }).ToList();
		presets.Set("botMat", new Material()).Set("botCharMat", new Material()).Set("presets", list)
			.Set("charPresets", list.Skip(1).ToList()).Set("_locationConfigs", configs).On();
		UnityHost.Step(0.1f);
		Assert.Equal((0, configs[0]), (PlayerPrefs.GetInt("CurrentLocation"), presets.GetLocationConfig()));
		Assert.Equal(configs.Take(2).Select(x => x.PortalPicture), presets.GetNearestLocationSprites());
		presets.SetNextLocation();
		Assert.Same(list[1], presets.CurrentPreset);
		presets.SetCurrentLocationPreset();
		Assert.Same(list[0], checkpoints.ColorPreset);
		var bot = presets.GetRandomBotColor();
		Assert.Equal(bot.color.g - 0.1f, bot.GetColor("_FxColor").g, 4);
		Assert.Equal(colors[1], presets.GetRandomBotCharColor().color);
	}

	private static MissionManager Missions()
	{
		var missions = Off<MissionManager>().Set("_difficultyScore", new List<MissionTypeScore>
			{ new() { difficulty = MissionDifficulty.Easy }, new() { difficulty = MissionDifficulty.Hard, points = 5 } })
			.Set("_difficultyRewards", new List<DifficultyReward> { new() { type = MissionDifficulty.Easy, reward = 100 } }).On();
		UnityHost.Step(0.1f);
		return missions;
	}

	[Fact]
	public void MissionsAreSavedAndPayWhenAllDone()
	{
		var missions = Missions();
		Assert.All(missions.CurrentMissions, m => Assert.Equal((100, true), (m.reward, new[] { 15, 9, 6 }.Contains(m.targetValue))));
		var saved = missions.CurrentMissions.Select(m => (m.type, m.targetValue, m.hint)).ToList();
		UnityHost.Reset();
		Add<PlayerManager>();
		missions = Missions();
		Assert.Equal(saved, missions.CurrentMissions.Select(m => (m.type, m.targetValue, m.hint)));
		int events = 0;
		System.Action count = () => events++;
		MissionManager.OnMissionComplete += count;
		GlobalEvents.CurrenciesChanged += count;
		var first = missions.CurrentMissions[0];
		missions.IncreaseMissionValue(first.type, first.targetValue - 1);
		Assert.False(first.completed);
		foreach (var type in missions.CurrentMissions.Select(x => x.type).Distinct().ToList())
			missions.IncreaseMissionValue(type, 15);
		MissionManager.OnMissionComplete -= count;
		GlobalEvents.CurrenciesChanged -= count;
		Assert.Equal((6, 1000 + 45000 + 300), (events, player.Coins));
		missions.CollectFinalReward();
		Assert.Equal((0, 3), (missions.CompletedMissionCount, missions.CurrentMissions.Count(x => !x.completed && x.value == 0)));
	}

	private static BoosterConfig Booster(BoosterType type) =>
		new() { Condition = new() { Type = type, Gun = type == BoosterType.Gun ? GunType.Minigun : GunType.None }, MaxCount = 2 };

	[Fact]
	public void BoostersAreFoundAndHandedOut()
	{
		var cfg = new[] { BoosterType.Armor, BoosterType.Health, BoosterType.Money, BoosterType.Gun }.Select(Booster).ToArray();
		var colors = cfg.Select(c => new BoosterUIColor { Type = c.Condition.Type }).ToList();
		var boosters = Off<BoostersManager>().Set("_boosterConfigs", cfg.ToList()).Set("_boosterUiColors", colors).On();
		Assert.Equal((cfg[2], cfg[3], colors[3]), (boosters.GetBoosterConfigByType(BoosterType.Money),
			boosters.GetBoosterConfigByGunType(GunType.Minigun), boosters.GetColorPresetByGunType(GunType.Minigun)));
		Assert.True(boosters.IsGunBooster(BoosterType.Gun));
		var used = (BoosterType.None, 0);
		System.Action<BoosterType, int> onUsed = (t, n) => used = (t, n);
		EventManager.BoosterUsed += onUsed;
		EventManager.BoosterTaken(BoosterType.Armor, 2);
		EventManager.BoosterUsed -= onUsed;
		Assert.Equal((BoosterType.Armor, 2), used);
		var full = boosters.GetRandomBoosters();
		Assert.Equal(new[] { cfg[0], cfg[2], cfg[3] }, full.Keys.OrderBy(x => x.Condition.Type));
		player.CurrentData.VehicleHealth = 500;
		var hurt = boosters.GetRandomBoosters();
		Assert.Equal(cfg.Take(3), hurt.Keys.OrderBy(x => x.Condition.Type));
		Assert.All(full.Concat(hurt), x => Assert.InRange(x.Value, 1, 2));
		boosters.gameObject.SetActive(false);
	}
}
