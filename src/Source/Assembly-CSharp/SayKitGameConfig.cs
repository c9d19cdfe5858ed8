/*
 * Serializable flat set of game tuning values with no logic of its own. On/off settings such as
 * IsBloodOn are ints rather than bools, chances and multipliers are floats, and several named
 * configs, such as GunsConfig, are strings. Any field left unset keeps its type default: zero for
 * numbers and null for strings.
 */
using System;
using UnityEngine;

[Serializable]
public class SayKitGameConfig
{
    public int some_param;

    public float other_param;

    public string string_param;

    /// <summary>
    /// An int rather than a bool, so how nonzero values are read is up to the code that uses it.
    /// </summary>
    public int IsBloodOn;

    public string PredefFlow;

    public string RandomFlow;

    /// <summary>
    /// Kept as a string; its format is defined where it is parsed.
    /// </summary>
    public string HealthConfig;

    public int HitOutline;

    public int OutlineSize;

    public int IsDodgeOn;

    public int paintCost;

    public float NoThxDelay;

    public float HeadHitMp;
    
    /// <summary>
    /// Chance values are plain floats, and no range is enforced here.
    /// </summary>
    public float BlowSlowMoChance;
    
    public float GasCanChance;
    
    public int PerfectDisplayOn;
    
    public int PerfectSoundOn;

    public int MultithreadedExtrude;

    public int RefreshGenerator;
    
    public float BikersHelmed;
    public float GasCanBikeChance;

    public float GunSoundCd;

    public int ShowHitMp;

    public float MoneyDropChance;

    public float BaseCanChance;

    public float BaseMoneyChance;

    public float AppartSoundCd;

    public float JumperDamage;

    public string HealthCharsConfig;

    public string GunsConfig;

    public string BoostersConfig;

    public float defaultHealth;

    public float defaultArmor;

    public float ressurectHealth;

    public float HitMPPart;

    public float HitMPChar;

    public float HitMPCharHead;

    /// <summary>
    /// A string, unlike the int paintCost above.
    /// </summary>
    public string decorCost;

    public string defaultUnlockedGuns;

    public int MaxGunsInShop;

    public int BossRewardCoins;

    public string LevelBoosterCars;

    public int LevelBonus;

    public int LevelBoss;

    public string LevelDecorShop;

    public float ThornsDamageMp;

    public float ThornsChance;

    public int ThornsLevelOpen;

    public int BoosterShopVar;

    public float CarRoofHP;

    public int IsTripleClaimAvailable;

    public int DecorVideoSlots;

    public int BossGunsCount;

    public int ContinueArmor;

    /// <summary>
    /// Nothing here keeps MinBonusCoins at or below MaxBonusCoins.
    /// </summary>
    public int MaxBonusCoins;

    public int MinBonusCoins;

    public int DecorUpgradeOn;

    public string DecorUpgradeCost;

    public int MaxDecorUpgrade;

    public int DecorLevelHP;

    public int DecorUpgradeVideoSlots;

    public int NewTutorialHintOn;

    /// <summary>
    /// The damageMp base, step and max, and damageMpAfterLvl, are independent fields; no order
    /// between them is checked here.
    /// </summary>
    public float damageMpBase;

    public float damageMpStep;

    public float damageMpMax;

    public int damageMpAfterLvl;

    public string unlockCarStepConfig;

    public int missionFinalReward;

    public string missionTypes;

    public string missionsTypesScore;

    public string missionsDifficultyRewards;

    public int forceMissionsPopup;

    public int tutorExp;

    public string carPagesTypes;

    /// <summary>
    /// A string, while carPageAddCoins below is a plain int.
    /// </summary>
    public string carPagesCost;
    public int carPageAddCoins;
}
