using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static T7;

public class PlayerManagerTests
{
	private PlayerManager player;
	private List<GameObject> shields = new();
	private CarEffects fx;
	private Text text;

	public PlayerManagerTests()
	{
		UnityHost.Reset();
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("PlayerLevel", 5);
		player = Add<PlayerManager>();
	}

	private List<Image> Car()
	{
		var lines = new List<Image>();
		for (int i = 0; i < 10; i++) lines.Add(Add<Image>());
		fx = Add<CarEffects>().Set("armor", new GameObject()).Set("armorEffect", new GameObject());
		foreach (var f in new[] { "explode", "shieldEffect", "iderectionalEffect", "iderectionalBack" }) fx.Set(f, Add<ParticleSystem>());
		var ui = Add<CarUI>().Set("healthSystemManager", Add<HealthSystemManager>().Set("hpLines", lines).Set("hpText", Add<Text>()));
		for (int i = 0; i < 3; i++) shields.Add(Off<Shield>().Set("armor", 100).gameObject);
		Add<PlayerMotion>().Set("body", new GameObject()).Set("carDecorators", new List<PlayerCarWithDecor> { new() { ShieldsPositions = shields } })
			.Set("car", Add<PlayerCar>().Set("ui", ui).Set("effects", fx).Set("body", Add<Rigidbody>()).Set("gun", new GameObject()));
		Add<MultiTouchController>();
		Add<CheckpointManager>();
		Add<LevelManager>().Set("restartLevelButton", new GameObject());
		Add<InGameText>().Set("text", text = Add<Text>());
		Add<LocalizationManager>().Set("texts", new List<LocalizationManager.KeyText>());
		return lines;
	}

	[Fact]
	public void CoinsAreOneBalanceAndLevelsWrap()
	{
		var changes = new List<(int, int)>();
		System.Action<int, int> onChanged = (t, n) => changes.Add((t, n));
		PlayerManager.OnCoinsChanged += onChanged;
		player.AddCoins(250, "");
		player.AddCoins(0, "");
		PlayerData.GetData().MinusCoins(50);
		CurrencyManager.SpendSoft(100);
		LocalDataProvider.Profile.AddResource(ResourceType.Money, 100);
		PlayersDataController.playerData.BalanceData.AddCoins(10);
		PlayerManager.OnCoinsChanged -= onChanged;
		Assert.Equal(new[] { (1250, 250), (1200, 100), (1210, 10) }, changes);
		Assert.Equal((1210, 360, true), (PlayerPrefs.GetInt("coinsAmount"), player.CurrentData.CurrentCollectedCoins, PlayerPrefs.HasKey("CURRENT_PLAYER_DATA")));
		Assert.Equal(4, PlayerManager.DifficultyLevelsComplete);
		Add<CheckpointManager>();
		PlayerPrefs.SetInt("PlayerLevel", 1);
		PlayerManager.DifficultyLevelsComplete = 0;
		player.Set("levelsCount", 2).Set("difficultyLevelsCount", 1);
		var seen = new List<int>();
		System.Action onLevel = () => seen.Add(PlayerManager.DifficultyLevelsComplete);
		PlayerManager.OnLevelChanged += onLevel;
		CheckpointManager.currentCheckpoint = new GameObject().transform;
		for (int i = 0; i < 3; i++) player.IncreaseLevelsComplete();
		PlayerManager.OnLevelChanged -= onLevel;
		Assert.Equal(new[] { 0, 1, 0, 4 }, seen.Append(PlayerManager.PlayerLevel));
		Assert.Null(CheckpointManager.currentCheckpoint);
	}

	[Fact]
	public void DamageRaisesShieldsAndResurrectionsRunOut()
	{
		var lines = Car();
		player.AddArmor(100);
		int events = 0;
		System.Action onHp = () => events++;
		System.Action<BoosterType, int> onGun = (t, n) => events += n;
		PlayerManager.OnPlayerHpChanged += onHp;
		PlayerManager.OnNewGunAdded += onGun;
		player.DamagePlayer(0);
		player.DamagePlayer(150);
		Assert.Equal((1, 850f, 40, 9, "armor +100"), (events, player.HpValue, player.CurrentData.VehicleItems[0].BoostersAmount,
			lines.FindAll(x => x.gameObject.activeSelf).Count, text.text));
		Assert.Equal(new[] { true, false, false }, shields.ConvertAll(x => x.activeSelf));
		player.CurrentData.VehicleHealth = 50;
		player.DamagePlayer(100);
		Assert.Equal((1, 0f, 1f), (player.CurrentData.CurrentRessurect, player.HpValue, Time.timeScale));
		player.DamagePlayer(10);
		Assert.Equal((990f, 0f, false, true), (player.HpValue, Time.timeScale, MultiTouchController.Instance.enabled, fx.IderectionalEffect.isPlaying));
		player.AddHealth(500);
		player.AddGun(BoosterType.Gun, 12);
		PlayerManager.OnPlayerHpChanged -= onHp;
		PlayerManager.OnNewGunAdded -= onGun;
		Assert.Equal((1000f, 15), (player.HpValue, events));
	}
	[Fact]
	public void RecalculateRaisesTheShieldForTheHpAndResurrectReturnsToTheStart()
	{
		Car();
		var start = new GameObject("Start").transform;
		start.position = new Vector3(0f, 0f, 42f);
		CheckpointManager.Instance.Set("startPoint", start);
		CheckpointManager.currentCheckpoint = start;
		player.CurrentData.VehicleHealth = 850;
		player.RecalculatePlayerHp();
		Assert.Equal(new[] { false, true, false }, shields.ConvertAll(x => x.activeSelf));
		CheckpointManager.currentCheckpoint = null;
		player.RecalculatePlayerHp();
		Assert.Equal((1000f, true), (player.HpValue, shields[0].activeSelf));

		PlayerMotion.Instance.SetBodyVisibility(false);
		player.RessurectPlayer();
		Assert.Equal((new Vector3(0f, 0f, 42f), true, true), (PlayerMotion.Instance.transform.position, fx.ShieldEffect.isPlaying, fx.IderectionalBack.isPlaying));
	}
}
