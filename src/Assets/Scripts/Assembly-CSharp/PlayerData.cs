using System;
using System.Collections.Generic;

[Serializable]
public class PlayerData
{
    public float MaxHealth = 1000f;
    public float MaxArmor = 1000f;

    public bool IsUpgradesOn => addToHp > 0;
    public bool nextLevelWithBoosters;

    public int addToHp;

    public float CurrentHealth;
    public float CurrentArmor;

    public Dictionary<BoosterType, int> currentBoosters;

    public bool IsPlayerDead()
    {
        return CurrentHealth <= 0f;
    }

    public float HpProgress() => CurrentHealth / MaxHealth;
    public float ArmorProgress() => CurrentArmor / MaxArmor;

    public bool IsHPFull() => CurrentHealth >= MaxHealth;
    public bool IsArmorFull() => CurrentArmor >= MaxArmor;
}
