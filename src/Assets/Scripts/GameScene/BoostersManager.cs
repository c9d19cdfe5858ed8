/*
 * Singleton lookup for booster configs and their UI colour presets, plus a random booster draw.
 * Awake copies the inspector list into the field that every query reads, and each lookup returns
 * the first match or the type's default when none matches. While enabled it relays each
 * BoosterTaken event as BoosterUsed with the same type and count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

public class BoostersManager : MonoBehaviourSingleton<BoostersManager>
{
    #region inspectorVariables
    [SerializeField] private List<BoosterConfig> _boosterConfigs;
    [SerializeField] private List<BoosterUIColor> _boosterUiColors;
    #endregion
    private List<BoosterConfig> boostersCfg;
    private List<BoosterConfig> BoostersCfg
    {
        get
        {
            return boostersCfg;
        }
    }

    void Awake()
    {
        boostersCfg = _boosterConfigs;
    }

    private void OnEnable()
    {
        EventManager.BoosterTaken += OnBoosterTaken;
    }

    private void OnDisable()
    {
        EventManager.BoosterTaken -= OnBoosterTaken;
    }

    private void OnBoosterTaken(BoosterType type, int count)
    {
        EventManager.BoosterUsed?.Invoke(type, count);
    }
    public BoosterConfig GetBoosterConfigByType(BoosterType type)
    {
        return BoostersCfg.FirstOrDefault(x => x.Condition.Type == type);
    }

    public BoosterConfig GetBoosterConfigByGunType(GunType type)
    {
        return BoostersCfg.FirstOrDefault(x => x.Condition.Gun == type);
    }

    /// <summary>
    /// Two-step lookup: the first config whose condition names this gun, then the colour preset for
    /// that config's booster type.
    /// </summary>
    public BoosterUIColor GetColorPresetByGunType(GunType type)
    {
        var boosterConfig = BoostersCfg.FirstOrDefault(x => x.Condition.Gun == type);
        return _boosterUiColors.FirstOrDefault(x => x.Type == boosterConfig.Condition.Type);
    }

    public bool IsGunBooster(BoosterType type)
    {
        return type.IsGunBooster();
    }
    
    public BoosterUIColor GetColorPresetByType(BoosterType type)
    {
        return _boosterUiColors.FirstOrDefault(x => x.Type == type);
    }
    
    /// <summary>
    /// Picks distinct available boosters with counts: drawCount is the smaller of BoostersToSpawn
    /// and the available count, and drawing repeats until that many keys exist. A repeat pick
    /// raises a count until MaxCount. E.g. 2 available and BoostersToSpawn 3 gives drawCount 2, so
    /// drawing goes on until both are chosen. With none available the loop is skipped and null is
    /// returned. bList is a deferred LINQ query, so each Count and ElementAtOrDefault runs the
    /// availability filter again.
    /// </summary>
    public Dictionary<BoosterConfig, int> GetRandomBoosters()
    {
        var bList = BoostersCfg.Where(x => x.Condition.Type.CheckBoosterAvailable());
        var drawCount = Mathf.Min(GameConstants.BoostersToSpawn, bList.Count());
        var res = new Dictionary<BoosterConfig, int>();
        while(res.Count < drawCount)
        {
            var rand = Random.Range(0, bList.Count());
            var b = bList.ElementAtOrDefault(rand);
            if(b == default)
                continue;
            if (res.Get(b) < b.MaxCount)
            {
                res[b] = res.Get(b) + 1;
            }
            else
            {
                Debug.Log("Count MORE " + b.Condition.Type);
            }
        }

        if (res.Count == 0)
            return null;

        // Copies only entries with a positive count into the returned dictionary.
        var filtered = res.Where(x => x.Value > 0);
        var retValue = new Dictionary<BoosterConfig, int>();
        foreach (var item in filtered)
        {
            retValue.Add(item.Key, item.Value);
        }

        return retValue;
    }
}
