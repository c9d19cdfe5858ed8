/*
 * Keeps the player's saved progress and the current run's vehicle state, and applies damage,
 * healing, armor, guns and coins to that state. Coins, keys, level, difficulty progress and best
 * score are stored directly in PlayerPrefs. Per-run vehicle data lives in a PlayerData object,
 * which is saved as JSON only when the CurrentData property is assigned. Damage and HP
 * recalculation take full HP as (1 + HP booster) times the vehicle's default armor, then update
 * the car's health UI and switch on shield objects on the matching car decorator. Static events
 * announce HP, gun, coin and level changes.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;

public class PlayerManager : MonoBehaviourSingleton<PlayerManager>
{
    private const string COINS_KEY = "coinsAmount";
    private const string KEYS_KEY = "keysAmount";
    private const string CURRENT_DATA = "CURRENT_PLAYER_DATA";

    public static event Action OnPlayerHpChanged;
    public static event Action<BoosterType, int> OnNewGunAdded;
    public static event Action<int, int> OnCoinsChanged;
    public static event Action<int, int> OnBestScoreChanged;
    public static event Action<int> OnKeysCountChanged;
    public static event Action OnLevelChanged;

    [SerializeField] private int levelsCount;
    [SerializeField] private int difficultyLevelsCount;

    private PlayerData currentData;

    public static int PlayerLevel
    {
        get => UnityEngine.PlayerPrefs.GetInt("PlayerLevel", 1);
        set => UnityEngine.PlayerPrefs.SetInt("PlayerLevel", value);
    }

    public static int DifficultyLevelsComplete
    {
        get => UnityEngine.PlayerPrefs.GetInt("DifficultyLevelsComplete", 0);
        set => UnityEngine.PlayerPrefs.SetInt("DifficultyLevelsComplete", value);
    }

    public static int BestScore
    {
        get => UnityEngine.PlayerPrefs.GetInt("BestScore", 0);
        set => UnityEngine.PlayerPrefs.SetInt("BestScore", value);
    }

    public int TotalKeys
    {
        get => PlayerPrefs.GetInt(KEYS_KEY, 0);
        set => PlayerPrefs.SetInt(KEYS_KEY, value);
    }

    public int Coins
    {
        // A missing coins key reads as 1000, so a first run starts with that balance.
        get => PlayerPrefs.GetInt(COINS_KEY, 1000);
        set => PlayerPrefs.SetInt(COINS_KEY, value);
    }

    public float HpValue => CurrentData.VehicleHealth;
    public float HpMax => CurrentData.CurrentMaxHP;

    /// <summary>
    /// Only assigning this property writes the JSON to PlayerPrefs. Changes to fields of the
    /// returned object, as the damage and armor methods make, are not stored until the next
    /// assignment.
    /// </summary>
    public PlayerData CurrentData
    {
        get
        {
            if (currentData == null) return null;
            else return currentData;
        }
        private set
        {
            currentData = value;
            PlayerPrefs.SetString(CURRENT_DATA, JsonConvert.SerializeObject(value));
        }
    }

    private void Awake()
    {
        // Reading each value and writing it back stores the defaults on a first launch, so
        // afterwards the keys exist with coins 1000 and keys 0.
        Coins = PlayerPrefs.GetInt(COINS_KEY, 1000);
        TotalKeys = PlayerPrefs.GetInt(KEYS_KEY, 0);        
        // With no saved data, the fallback "{}" deserializes into a PlayerData with default field
        // values rather than null.
        CurrentData = JsonConvert.DeserializeObject<PlayerData>(PlayerPrefs.GetString(CURRENT_DATA, "{}"));

        // Derives difficulty progress for saves that have a level but no difficulty count. For
        // example, PlayerLevel 5 with a count of 0 becomes 4.
        if (DifficultyLevelsComplete == 0 && PlayerLevel > 1)
        {
            DifficultyLevelsComplete = Mathf.Max(PlayerLevel - 1, 0);
        }
    }

    public void IncreaseLevelsComplete()
    {
        var level = PlayerPrefs.GetInt("PlayerLevel", 1);
        // GetLevel returns null once level + 1 exceeds levelsCount, which marks that the regular
        // levels have run out.
        var nextLevel = this.GetLevel(level + 1);
        if (nextLevel == null)
        {
            // Example with difficultyLevelsCount 3 and 3 already complete: GetDiffLevel(4) is
            // null, so the count rises to 4 and then wraps to 0.
            var diffLevel = this.GetDiffLevel(DifficultyLevelsComplete + 1);
            DifficultyLevelsComplete++;
            if (diffLevel == null)
            {
                DifficultyLevelsComplete = 0;
            }
        }

        // PlayerLevel rises by one on every call, whichever branch ran above. Checkpoints are
        // cleared before listeners hear of the change.
        PlayerPrefs.SetInt("PlayerLevel", level + 1);
        MonoBehaviourSingleton<CheckpointManager>.Instance.ResetAllCheckpoints();
        OnLevelChanged?.Invoke();
    }

    /// <summary>
    /// Both helpers return the number itself while it is within the serialized count, and null past
    /// it.
    /// </summary>
    private int? GetLevel(int level) => level <= levelsCount ? level : (int?)null;

    private int? GetDiffLevel(int level) => level <= difficultyLevelsCount ? level : (int?)null;

    /// <summary>
    /// Armor at or below 15% of CurrentMaxHP decays by a rounded quarter. With max 200 the limit is
    /// 30, so armor 20 loses 5 and drops to 15. Vehicle health also loses those 5 only when armor
    /// is the first vehicle item.
    /// </summary>
    public void RecalculatePlayerHp()
    {
        var armor = CurrentData.VehicleItems.Find(x => x.Type == BoosterType.Armor);
        if (armor != null)
        {
            if (armor.BoostersAmount <= 0.15f * CurrentData.CurrentMaxHP)
            {
                var newDecr = Mathf.RoundToInt(0.25f * armor.BoostersAmount);
                if (CurrentData.VehicleItems.IndexOf(armor) == 0) CurrentData.VehicleHealth -= newDecr;
                armor.BoostersAmount -= newDecr;
                if (armor.BoostersAmount < 0) armor.BoostersAmount = 0;
            }
        }

        var health = CurrentData.VehicleItems.Find(x => x.Type == BoosterType.Health);
        var vehicleBooster = CurrentData.VehicleItems.Find(x => x.Type == BoosterType.Vehicle);
        // hpBooster is the Health booster amount plus half the Vehicle booster amount. Health 1
        // and Vehicle 2 give 2, so full HP over default armor 100 is round(3 × 100) = 300.
        float hpBooster = 0;

        if (health != null) hpBooster = health.BoostersAmount;
        if (vehicleBooster != null) hpBooster += (float)vehicleBooster.BoostersAmount / 2;

        MonoBehaviourSingleton<PlayerMotion>.Instance.Car.UI.HealthSystemManager.CalculateNewHpPercent();

        PlayerCarWithDecor playerCarWithDecor =
            MonoBehaviourSingleton<PlayerMotion>.Instance.CarDecorators.Find(x => x.Name == CurrentData.VehicleName);
        if (playerCarWithDecor != null)
        {
            // Only inactive shields are considered; with none left, no shield changes.
            var shields = playerCarWithDecor.ShieldsPositions.FindAll(x => x.activeSelf == false);
            if (shields.Count > 0)
            {
                // Without a reached checkpoint, health is reset to full HP before the comparisons.
                if (CheckpointManager.currentCheckpoint == null) CurrentData.VehicleHealth = Mathf.RoundToInt((1f + hpBooster) * CurrentData.VehiclesList.DefaultTypeArmor);
                // The first inactive shield turns on while health is within its Armor of full HP.
                // For example, full 140, shield armor 30 and health 115 qualify. Otherwise the
                // second turns on if health is within both armors, and failing both the last
                // inactive shield is used.
                if (CurrentData.VehicleHealth >= Mathf.RoundToInt((1f + hpBooster) * CurrentData.VehiclesList.DefaultTypeArmor) - shields[0].GetComponent<Shield>().Armor)
                {
                    shields[0].SetActive(true);
                    Debug.LogWarning($"SHIELD 3 active");
                }
                else if (shields.Count > 1 && CurrentData.VehicleHealth >= Mathf.RoundToInt((1f + hpBooster) * CurrentData.VehiclesList.DefaultTypeArmor) - shields[1].GetComponent<Shield>().Armor - shields[0].GetComponent<Shield>().Armor)
                {
                    shields[1].SetActive(true);
                    Debug.LogWarning($"SHIELD 2 active");
                }
                else
                {
                    shields[shields.Count - 1].SetActive(true);
                    Debug.LogWarning($"SHIELD 1 active");
                }
            }
        }
    }

    /// <summary>
    /// Runs the death sequence: hides and stops the car, refills health to full using the car's
    /// CurrentHpBooster, and resets the armor visuals. It then pauses the game and shows the
    /// restart button; restartWorld additionally asks CheckpointManager for a new world.
    /// </summary>
    public void ResetPlayerData(bool restartWorld)
    {
        MonoBehaviourSingleton<PlayerMotion>.Instance.SetBodyVisibility(false);
        MonoBehaviourSingleton<MultiTouchController>.Instance.enabled = false;
        MonoBehaviourSingleton<PlayerMotion>.Instance.Car.Effects.PlayExplode();
        MonoBehaviourSingleton<PlayerMotion>.Instance.Car.ForceStop();
        CurrentData.VehicleHealth = Mathf.RoundToInt((1f + MonoBehaviourSingleton<PlayerMotion>.Instance.Car.CurrentHpBooster) * CurrentData.VehiclesList.DefaultTypeArmor);
        MonoBehaviourSingleton<PlayerMotion>.Instance.Car.Effects.FixArmor(false);
        MonoBehaviourSingleton<PlayerMotion>.Instance.Car.Effects.IderectionalEffect.Play();
        MonoBehaviourSingleton<PlayerMotion>.Instance.Car.Effects.ToggleArmorEffectVisibility(false);
        PauseManager.Pause();
        MonoBehaviourSingleton<LevelManager>.Instance.SetRestartLevelButtonVisibility(true);
        if (restartWorld) MonoBehaviourSingleton<CheckpointManager>.Instance.CreateNewWorld();
    }

    public void SetNextLevelWithBoosters(bool withBoosters)
    {
    }

    /// <summary>
    /// Non-positive damage and missing data are ignored before anything changes. Every other path
    /// ends by raising OnPlayerHpChanged.
    /// </summary>
    public void DamagePlayer(float damage)
    {
        if (damage <= 0) return;
        if (CurrentData == null) return;

        // A lethal hit uses up a free resurrect while any remain, and the damage still applies.
        // Once they are used up, the player is reset, which refills health, and the incoming
        // damage is dropped.
        if (CurrentData.VehicleHealth - damage <= 0)
        {
            if (CurrentData.CurrentRessurect < CurrentData.RessurectNumberFree)
            {
                CurrentData.CurrentRessurect++;
            }
            else
            {
                ResetPlayerData(false);
                damage = 0;
            }
        }

        var armor = CurrentData.VehicleItems.Find(x => x.Type == BoosterType.Armor);
        // When health is at or below 15% of full HP, a rounded quarter of the armor is added to
        // the damage and removed from the armor. Armor 20 adds 5 and leaves 15.
        if (armor != null && armor.BoostersAmount > 0 && CurrentData.VehicleHealth <= Mathf.RoundToInt(0.15f * (1f + MonoBehaviourSingleton<PlayerMotion>.Instance.Car.CurrentHpBooster) * CurrentData.VehiclesList.DefaultTypeArmor))
        {
            Debug.LogWarning("Armor was deducted by 25%");
            var damageFromArmor = Mathf.RoundToInt(0.25f * armor.BoostersAmount);
            damage += damageFromArmor;
            armor.BoostersAmount -= damageFromArmor;
            if (armor.BoostersAmount < 0) armor.BoostersAmount = 0;
        }
        else
        {
            // Otherwise any armor loses a rounded 3/5 without adding damage: armor 10 loses 6 and
            // keeps 4.
            var armorItem = CurrentData.VehicleItems.Find(x => x.Type == BoosterType.Armor);
            if (armorItem != null && armorItem.BoostersAmount > 0)
            {
                var armorEffect = armorItem.BoostersAmount * (3f / 5f);
                armorItem.BoostersAmount -= Mathf.RoundToInt(armorEffect);
                if (armorItem.BoostersAmount < 0) armorItem.BoostersAmount = 0;
                Debug.LogWarning("Armor booster deducted by 3/5!");
            }
        }

        // Damage that meets or exceeds health sets it to 0, and on this path the UI is passed 0
        // instead of the damage.
        if (damage >= CurrentData.VehicleHealth)
        {
            CurrentData.VehicleHealth = 0;
            MonoBehaviourSingleton<PlayerMotion>.Instance.Car.UI.HealthSystemManager.DecreaseHp(0);
        }
        else
        {
            CurrentData.VehicleHealth = Mathf.RoundToInt(CurrentData.VehicleHealth - damage);
            // lostHp is full HP minus the remaining health. With full 140 and health 100 it is 40,
            // which switches on the first inactive shield if that shield's Armor is 40 or less,
            // and hides the real indicators.
            if (MonoBehaviourSingleton<PlayerMotion>.Instance.CarDecorators.Find(x => x.Name == CurrentData.VehicleName).ShieldsPositions.FindAll(x => x.activeSelf == false).Count > 0)
            {
                var lostHp = Mathf.RoundToInt((1f + MonoBehaviourSingleton<PlayerMotion>.Instance.Car.CurrentHpBooster) * CurrentData.VehiclesList.DefaultTypeArmor) - CurrentData.VehicleHealth;
                Debug.LogWarning($"SHIELD collect armor: {lostHp}");
                if (lostHp >= MonoBehaviourSingleton<PlayerMotion>.Instance.CarDecorators.Find(x => x.Name == CurrentData.VehicleName).ShieldsPositions.FindAll(x => x.activeSelf == false)[0].GetComponent<Shield>().Armor)
                {
                    MonoBehaviourSingleton<PlayerMotion>.Instance.CarDecorators.Find(x => x.Name == CurrentData.VehicleName).SetRealIndicatorsVisibility(false);
                    MonoBehaviourSingleton<PlayerMotion>.Instance.CarDecorators.Find(x => x.Name == CurrentData.VehicleName).ShieldsPositions.FindAll(x => x.activeSelf == false)[0].SetActive(true);
                    Debug.LogWarning("SHIELD Up");
                }
            }
            MonoBehaviourSingleton<PlayerMotion>.Instance.Car.UI.HealthSystemManager.DecreaseHp(damage);
        }
        OnPlayerHpChanged?.Invoke();
    }

    /// <summary>
    /// The gun type and clip size are stored before the car and listeners are updated.
    /// </summary>
    public void AddGun(BoosterType type, int clipSize)
    {
        CurrentData.CurrentGunType = type;
        CurrentData.GunClip = clipSize;
        MonoBehaviourSingleton<PlayerMotion>.Instance.Car.SetGun(type);
        OnNewGunAdded?.Invoke(type, clipSize);
    }

    public void AddHealth(int amount)
    {
        // Health is capped at full HP, taken from the car's own booster and default armor. For
        // example, max 150, health 140 and +20 give 150.
        var maxHealth = Mathf.RoundToInt((1f + MonoBehaviourSingleton<PlayerMotion>.Instance.Car.CurrentHpBooster) * MonoBehaviourSingleton<PlayerMotion>.Instance.Car.Data.DefaultTypeArmor);

        if (CurrentData.VehicleHealth + amount > maxHealth) CurrentData.VehicleHealth = maxHealth;
        else CurrentData.VehicleHealth += amount;

        // The HP text and the stored previous HP are refreshed from the current count of HP lines.
        MonoBehaviourSingleton<PlayerMotion>.Instance.Car.UI.HealthSystemManager.UpdateHpText(CurrentData.VehicleHealth, MonoBehaviourSingleton<PlayerMotion>.Instance.Car.UI.HealthSystemManager.HpLines.Count);
        MonoBehaviourSingleton<PlayerMotion>.Instance.Car.UI.HealthSystemManager.SetPrevHp(MonoBehaviourSingleton<PlayerMotion>.Instance.Car.UI.HealthSystemManager.HpLines.Count);
    }

    public void AddArmor(int amount, bool withAction = true)
    {
        // With withAction false, the call changes nothing.
        if (!withAction) return;

        // The armor visual is switched on only when the vehicle has no armor item yet, before the
        // booster is added.
        if (CurrentData.VehicleItems.Find(x => x.Type == BoosterType.Armor) == null)
            MonoBehaviourSingleton<PlayerMotion>.Instance.Car.Effects.FixArmor(true);

        CurrentData.AddBooster(BoosterType.Armor, amount);
        MonoBehaviourSingleton<InGameText>.Instance.SetNewText(LocalizationManager.GetText(TextKeysExtensions.Armor) + " +" + amount);
    }

    /// <summary>
    /// Shows the car again and reloads the level with CheckpointManager's current ColorPreset, then
    /// swaps the directional effect for the shield and back effects.
    /// </summary>
    public void RessurectPlayer()
    {
        MonoBehaviourSingleton<PlayerMotion>.Instance.SetBodyVisibility(true);
        MonoBehaviourSingleton<CheckpointManager>.Instance.LoadLevel(MonoBehaviourSingleton<CheckpointManager>.Instance.ColorPreset);
        MonoBehaviourSingleton<PlayerMotion>.Instance.Car.Effects.ShieldEffect.Play();
        MonoBehaviourSingleton<PlayerMotion>.Instance.Car.Effects.IderectionalBack.Play();
        MonoBehaviourSingleton<PlayerMotion>.Instance.Car.Effects.IderectionalEffect.Stop();
    }

    public void RestartWorld()
    {
        // Reloads using the location of the config that matches the stored current location.
        MonoBehaviourSingleton<CheckpointManager>.Instance.LoadLevel(MonoBehaviourSingleton<PresetManager>.Instance.GetLocationConfig().Location);
    }

    public void AddCoins(int amount, string place)
    {
        // Non-positive amounts are ignored. The total is stored, and the run's collected coins
        // grow only when CurrentData exists. Listeners receive the new total and the amount added.
        if (amount <= 0) return;
        Coins += amount;
        if (CurrentData != null) CurrentData.CurrentCollectedCoins += amount;
        
        PlayerPrefs.SetInt(COINS_KEY, Coins);
        OnCoinsChanged?.Invoke(Coins, amount);
    }
}
