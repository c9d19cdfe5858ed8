/*
 * Counts combat events during a level and reports a summary to analytics. The counters are marked
 * JsonIgnore, so they are left out of the JSON that GeneratedJson passes along.
 */
using Newtonsoft.Json;
using UnityEngine;

public class LevelSummary {
    [JsonIgnore] public string status;
    [JsonIgnore] public int enemy_attacks_count;   
    [JsonIgnore] public int enemy_successful_atacks_count;
    [JsonIgnore] public int hero_contrattacks_count;
    [JsonIgnore] public int hero_dodges_count;
    
    public void IncEnemyAttacksCount()                  => enemy_attacks_count++;
    public void IncEnemySuccessAttacksCount()           => enemy_successful_atacks_count++;
    public void IncHeroContrAttacksCount()              => hero_contrattacks_count++;
    public void IncHeroDodgesCount()                    => hero_dodges_count++;
    private string GeneratedJson()                      => JsonConvert.SerializeObject(this);
    public void SendLevelSummaryEvent(bool win) {
        // No summary is sent while the tutorial is unfinished.
        if (GSave.Instance.Tutorial.NotFinished) {
            return;
        }
        var gunsCostLeft = 0;
        var gunConfigs = GunsManager.Instance.GetAllLockedGuns();
        if (gunConfigs.Count > 0) {
            foreach (var gun in gunConfigs) {
                // The cast drops the fraction of Progress, so costs 100 and 250 with progress 40.7
                // and 0 give 60 + 250 = 310.
                gunsCostLeft += gun.cost - (int)gun.Progress.Progress;
            }
        }
        AnalyticsManager.SendLevelSummaryEvent(
            win ?"win" : "lose",
            GSave.Instance.level,
            gunsCostLeft,
            CurrencyManager.GetCoins(), 
            GeneratedJson());
    }
}
