/*
 * Covers PlayerManager's coins, level counting and damage. The first test builds it alone on a
 * bare save. The others use the host scene, where the player car's shields, HP lines and effects
 * show the outcome of damage, resurrection and HP recalculation.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static SceneObjects;

public class PlayerManagerTests
{
	[Fact]
	public void CoinsAddUpAndLevelsWrap()
	{
		UnityHost.Reset();
		PlayerPrefs.DeleteAll();
		// At player level 5 the difficulty count reads 4.
		PlayerPrefs.SetInt("PlayerLevel", 5);
		var player = Add<PlayerManager>();
		var changes = new List<(int, int)>();
		System.Action<int, int> onChanged = (t, n) => changes.Add((t, n));
		PlayerManager.OnCoinsChanged += onChanged;
		// Adding 250 raises one change of (1250, 250); adding 0 raises none. The coins and the
		// current data are written to the save at once.
		player.AddCoins(250, "");
		player.AddCoins(0, "");
		PlayerManager.OnCoinsChanged -= onChanged;
		Assert.Equal(new[] { (1250, 250) }, changes);
		Assert.Equal((1250, 250, true), (PlayerPrefs.GetInt("coinsAmount"), player.CurrentData.CurrentCollectedCoins, PlayerPrefs.HasKey("CURRENT_PLAYER_DATA")));
		Assert.Equal(4, PlayerManager.DifficultyLevelsComplete);
		Add<CheckpointManager>();
		PlayerPrefs.SetInt("PlayerLevel", 1);
		PlayerManager.DifficultyLevelsComplete = 0;
		// With two levels and one difficulty level per cycle, three completions from level 1 give
		// difficulty counts 0, 1 and 0 at each OnLevelChanged, end at player level 4, and clear
		// the current checkpoint.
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

	// The host's scene: the player car's shields, HP lines and effects.
	private static (PlayerManager, PlayerCar, List<GameObject>) PlayerCar()
	{
		HostScene();
		return (PlayerManager.Instance, PlayerMotion.Instance.Car, PlayerMotion.Instance.CarDecorators[0].ShieldsPositions);
	}

	[Fact]
	public void DamageRaisesShieldsAndResurrectionsRunOut()
	{
		var (player, car, shields) = PlayerCar();
		// With 100 armor, zero damage raises nothing. The 150 damage leaves 850 HP, one HP event,
		// nine HP lines, only the first shield, and an "armor +100" text.
		player.AddArmor(100);
		int events = 0;
		System.Action onHp = () => events++;
		System.Action<BoosterType, int> onGun = (t, n) => events += n;
		PlayerManager.OnPlayerHpChanged += onHp;
		PlayerManager.OnNewGunAdded += onGun;
		player.DamagePlayer(0);
		player.DamagePlayer(150);
		Assert.Equal((1, 850f, 40, 9, "armor +100"), (events, player.HpValue, player.CurrentData.VehicleItems[0].BoostersAmount,
			car.UI.HealthSystemManager.HpLines.FindAll(x => x.gameObject.activeSelf).Count, InGameText.Instance.GetComponentInChildren<Text>().text));
		Assert.Equal(new[] { true, false, false }, shields.ConvertAll(x => x.activeSelf));
		player.CurrentData.VehicleHealth = 50;
		// Damage past the last 50 HP uses a resurrection, leaving HP at 0 with time still running.
		// The next hit restores 1000 HP but freezes time, disables touch input and plays the
		// directional effect.
		player.DamagePlayer(100);
		Assert.Equal((1, 0f, 1f), (player.CurrentData.CurrentRessurect, player.HpValue, Time.timeScale));
		player.DamagePlayer(10);
		Assert.Equal((1000f, 0f, false, true), (player.HpValue, Time.timeScale, MultiTouchController.Instance.enabled, car.Effects.IderectionalEffect.isPlaying));
		// At full HP, 500 health leaves HP at 1000. AddGun adds its 12 to the event count,
		// bringing it to 15.
		player.AddHealth(500);
		player.AddGun(BoosterType.Gun, 12);
		PlayerManager.OnPlayerHpChanged -= onHp;
		PlayerManager.OnNewGunAdded -= onGun;
		Assert.Equal((1000f, 15), (player.HpValue, events));
	}

	[Fact]
	public void RecalculateRaisesTheShieldForTheHpAndResurrectReturnsToTheStart()
	{
		var (player, car, shields) = PlayerCar();
		var start = CheckpointManager.Instance.transform.GetChild(0);
		start.position = new Vector3(0f, 0f, 42f);
		CheckpointManager.currentCheckpoint = start;
		// 850 HP raises the second shield and 700 HP the third.
		player.CurrentData.VehicleHealth = 850;
		player.RecalculatePlayerHp();
		Assert.Equal(new[] { false, true, false }, shields.ConvertAll(x => x.activeSelf));
		player.CurrentData.VehicleHealth = 700;
		player.RecalculatePlayerHp();
		Assert.True(shields[2].activeSelf);
		// Without a current checkpoint the recalculation reads 1000 HP and raises the first
		// shield.
		CheckpointManager.currentCheckpoint = null;
		player.RecalculatePlayerHp();
		Assert.Equal((1000f, true), (player.HpValue, shields[0].activeSelf));

		// With the body hidden and no current checkpoint, resurrection moves the player to
		// CheckpointManager's first child at z = 42 and plays the shield and back effects.
		PlayerMotion.Instance.SetBodyVisibility(false);
		player.RessurectPlayer();
		Assert.Equal((new Vector3(0f, 0f, 42f), true, true), (PlayerMotion.Instance.transform.position, car.Effects.ShieldEffect.isPlaying, car.Effects.IderectionalBack.isPlaying));
	}
}
