/*
 * Holds serializable player state for a run: health, armor, boosters, vehicle choices and
 * counters, with progress and fullness checks derived from the current and max values. Coins,
 * level and the shared data instance come from PlayerManager's singleton rather than stored
 * fields, so those members need PlayerManager.Instance to exist.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class PlayerData
{
    public float MaxHealth = 1000f;
    public float MaxArmor = 1000f;

    /// <summary>
    /// Only a positive addToHp reads as upgrades on; zero or negative gives false.
    /// </summary>
    public bool IsUpgradesOn => addToHp > 0;
    public bool nextLevelWithBoosters;

    public int addToHp;

    public float CurrentHealth = 1000f;
    public float CurrentArmor;

    public Dictionary<BoosterType, int> currentBoosters;

    public string VehicleName = PlayerCarType.Car_1.ToString();
    public VehicleConfig VehiclesList = new VehicleConfig();
    public List<VehicleItem> VehicleItems = new List<VehicleItem>();
    public int CurrentRessurect;
    public int RessurectNumberFree = 1;
    public BoosterType CurrentGunType;
    public int GunClip;
    public int CurrentCollectedCoins;
    public List<int> FreeCars = new List<int>();
    public List<int> PlayerCarsColor = new List<int>();
    public StartVariables StartVariables = new StartVariables();

    public float VehicleHealth { get => CurrentHealth; set => CurrentHealth = value; }
    public float CurrentMaxHP => MaxHealth;

    public int level => PlayerManager.PlayerLevel;

    public static PlayerData GetData() => PlayerManager.Instance.CurrentData;

    public PlayerData GetStartVariables() => this;

    public int GetCoins() => PlayerManager.Instance.Coins;

    public void MinusCoins(double amount)
    {
        // The cast truncates toward zero, so 2.9 subtracts 2, and nothing stops the balance going
        // below zero.
        PlayerManager.Instance.Coins -= (int)amount;
    }

    public void AddResource(ResourceType type, int amount)
    {
        PlayerManager.Instance.AddCoins(amount, type.ToString());
    }

    public void AddBooster(BoosterType type, int amount)
    {
        var item = VehicleItems.Find(x => x.Type == type);
        // Boosters merge into the first item of a type, so adding 3 then 2 of one type gives one
        // item holding 5.
        if (item == null) VehicleItems.Add(new VehicleItem { Type = type, BoostersAmount = amount });
        else item.BoostersAmount += amount;
    }

    public bool IsPlayerDead()
    {
        // A health of exactly zero already counts as dead.
        return CurrentHealth <= 0f;
    }

    /// <summary>
    /// Gives a fraction, e.g. 250 of 1000 is 0.25; a zero maximum makes this float division return
    /// infinity or NaN.
    /// </summary>
    public float HpProgress() => CurrentHealth / MaxHealth;
    public float ArmorProgress() => CurrentArmor / MaxArmor;

    public bool IsHPFull() => CurrentHealth >= MaxHealth;
    public bool IsArmorFull() => CurrentArmor >= MaxArmor;
}
