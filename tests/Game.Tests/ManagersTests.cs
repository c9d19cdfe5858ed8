/*
 * Exercises PresetManager, MissionManager and BoostersManager on the host scene, reading their
 * Inspector lists through Field to compare with what they return. Presets follow the saved
 * location, missions persist across a reload and pay out on completion, and boosters are looked up
 * by type and drawn at random depending on vehicle health.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static SceneObjects;

public class ManagersTests
{
	[Fact]
	public void PresetsFollowTheLocation()
	{
		HostScene(("CurrentLocation", 2));
		var presets = PresetManager.Instance;
		var list = Field<List<ColorPreset>>(presets, "presets");
		var configs = Field<List<LocationConfig>>(presets, "_locationConfigs");
		// After one frame, a saved location of 2 reads 0 and the first location config is current.
		UnityHost.Step(0.1f);
		Assert.Equal((0, configs[0]), (PlayerPrefs.GetInt("CurrentLocation"), presets.GetLocationConfig()));
		PlayerPrefs.SetInt("PlayerLevel", 8);
		// At player level 8 the nearest location sprites are the portal pictures of the first two
		// configs.
		Assert.Equal(configs.Take(2).Select(x => x.PortalPicture), presets.GetNearestLocationSprites());
		presets.SetNextLocation();
		presets.SetCurrentLocationPreset();
		Assert.Equal((1, list[1]), (PlayerPrefs.GetInt("CurrentLocation"), presets.CurrentPreset));
		PlayerPrefs.SetInt("CurrentLocation", 2);
		// Applying the preset for location 2 hands preset 2 to CheckpointManager.
		presets.SetCurrentLocationPreset();
		Assert.Same(list[2], CheckpointManager.Instance.ColorPreset);
		var bot = presets.GetRandomBotColor();
		// The bot colour's _FxColor is its base colour with green lowered by 0.1, compared to four
		// digits.
		Assert.Equal(bot.color.g - 0.1f, bot.GetColor("_FxColor").g, 4);
		Assert.Contains(presets.GetRandomBotCharColor().color, list.Select(x => x.botColor));
	}

	[Fact]
	public void MissionsAreSavedAndPayWhenAllDone()
	{
		HostScene();
		UnityHost.Step(0.1f);
		var saved = MissionManager.Instance.CurrentMissions.Select(m => (m.type, m.targetValue, m.hint)).ToList();
		// The reload keeps the save, so the missions come back with the same type, target and
		// hint.
		ReloadHostScene();
		UnityHost.Step(0.1f);
		var missions = MissionManager.Instance;
		Assert.Equal(saved, missions.CurrentMissions.Select(m => (m.type, m.targetValue, m.hint)));
		int events = 0;
		System.Action count = () => events++;
		MissionManager.OnMissionComplete += count;
		GlobalEvents.CurrenciesChanged += count;
		var first = missions.CurrentMissions[0];
		// One short of its target leaves the first mission open. After 15 is added to each type
		// and a final 1 to the first, the coins must hold every mission's reward on top of 1000 +
		// 45000.
		missions.IncreaseMissionValue(first.type, first.targetValue - 1);
		Assert.False(first.completed);
		foreach (var type in missions.CurrentMissions.Select(x => x.type).Distinct().ToList())
			missions.IncreaseMissionValue(type, 15);
		missions.IncreaseMissionValue(first.type);
		MissionManager.OnMissionComplete -= count;
		GlobalEvents.CurrenciesChanged -= count;
		Assert.Equal((6, 1000 + 45000 + missions.CurrentMissions.Sum(m => m.reward)), (events, PlayerManager.Instance.Coins));
		// Collecting the final reward resets the completed count and deals three fresh missions
		// with no progress.
		missions.CollectFinalReward();
		Assert.Equal((0, 3), (missions.CompletedMissionCount, missions.CurrentMissions.Count(x => !x.completed && x.value == 0)));
	}

	[Fact]
	public void BoostersAreFoundAndHandedOut()
	{
		HostScene();
		var boosters = BoostersManager.Instance;
		var cfg = Field<List<BoosterConfig>>(boosters, "_boosterConfigs");
		Assert.Equal((cfg[2], cfg[3], BoosterType.Gun), (boosters.GetBoosterConfigByType(BoosterType.Money),
			boosters.GetBoosterConfigByGunType(GunType.Minigun), boosters.GetColorPresetByGunType(GunType.Minigun).Type));
		Assert.True(boosters.IsGunBooster(BoosterType.Gun));
		var used = (BoosterType.None, 0);
		System.Action<BoosterType, int> onUsed = (t, n) => used = (t, n);
		EventManager.BoosterUsed += onUsed;
		// BoosterTaken is relayed to BoosterUsed with the same type and amount.
		EventManager.BoosterTaken(BoosterType.Armor, 2);
		EventManager.BoosterUsed -= onUsed;
		Assert.Equal((BoosterType.Armor, 2), used);
		// At full health the draw holds configs 0, 2 and 3. At health 500, thirty draws together
		// cover every config. Each amount drawn is 1 or 2.
		var full = boosters.GetRandomBoosters();
		Assert.Equal(new[] { cfg[0], cfg[2], cfg[3] }, full.Keys.OrderBy(x => x.Condition.Type));
		PlayerManager.Instance.CurrentData.VehicleHealth = 500;
		var hurt = Enumerable.Range(0, 30).Select(_ => boosters.GetRandomBoosters()).ToList();
		Assert.Equal(cfg, hurt.SelectMany(x => x.Keys).Distinct().OrderBy(x => x.Condition.Type));
		Assert.All(hurt.Append(full).SelectMany(x => x), x => Assert.InRange(x.Value, 1, 2));
	}
}
