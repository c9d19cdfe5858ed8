/*
 * Tracks which guns the player owns, buys new ones with soft currency and runs one reload cooldown
 * at a time. Awake pairs each config with its gun object and restores the owned list from saved
 * JSON. Selection is refused while that gun is cooling down. Cooldown progress, unlocks and
 * accepted selections are sent out through static events for other code to react to.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GunsManager : MonoBehaviourSingleton<GunsManager> {
   public static event Action<GunType, bool, float> OnCooldownProgress;
   public static event Action<GunType> OnNewGunUnlocked;
   public static event Action<GunType> OnPlayerSelectActiveGun; 
   private const string UNLOCKED_GUNS = "UNLOCKED_GUNS";
   [SerializeField] 
   private List<GunBase> allGuns;
   [SerializeField]
   private List<GunConfig> _gunConfigs;
   /// <summary>
   /// Only SetGunOnCd adds entries, and it clears the list first, so this holds at most one gun.
   /// </summary>
   private List<GunCd> onCd = new List<GunCd>();
   /// <summary>
   /// Guns unlocked since the last CleanForcedGuns; GetForcedGuns returns this same list, not a
   /// copy.
   /// </summary>
   private List<GunType> forcedGuns = new List<GunType>();
   private List<GunType> unlockedGuns;
   public List<GunType> UnlockedGuns { get => unlockedGuns; private set => unlockedGuns = value; }
   private List<GunConfig> GunsConfig => _gunConfigs;
   private List<GunConfig> linkedGunConfigs = new List<GunConfig>();
   private Coroutine gunsCdCoroutine;

   private void Awake() {
      foreach (var gun in GunsConfig) {
         // First throws if no GunBase in allGuns has the config's type, so every configured type
         // needs a gun object.
         var link = allGuns.First(x => x.type == gun.type);
         linkedGunConfigs.Add( new GunConfig(gun.type, gun.cost, gun.cooldown, link));
      }
      var json = GSave.Instance.PlayerDataProvider.Get(UNLOCKED_GUNS);
      UnlockedGuns = string.IsNullOrEmpty(json) 
         ? new List<GunType>() : Newtonsoft.Json.JsonConvert.DeserializeObject<List<GunType>>(json);
      // Not passed free, so this unlocks Stock only when its configured cost is within the current
      // coins, and it does nothing once Stock is owned.
      UnlockNewGun(GunType.Stock);
   }

   public void PlayerSelectedGun(GunType type) {
      if (IsGunOnCd(type)) {
         Debug.Log($"{type} is ON COOLDOWN!");
         return;
      } 
      OnPlayerSelectActiveGun?.Invoke(type);
   }

   public bool IsGunOnCd(GunType type) {
      return onCd.Any(x => x.type == type);
   }

   public void RemoveGunsCd() {
      foreach (var cd in onCd)
      {
         StopCoroutine(cd.link);
         OnCooldownProgress?.Invoke(cd.type, false, 0);
      }
      onCd.Clear();
      
      if (gunsCdCoroutine != null) {
         StopCoroutine(gunsCdCoroutine);
         gunsCdCoroutine = null;
      }
   }

   public void SetGunOnCd(GunType type) {
      // Clearing first means starting a cooldown cancels any other gun's running cooldown.
      RemoveGunsCd();
      gunsCdCoroutine = StartCoroutine(ReloadCD());
      onCd.Add(new GunCd(type, gunsCdCoroutine));
      GameAudioManager.Instance.Sounds.PlayOneShot(Sound.GunCdOver);
   }

   private IEnumerator ReloadCD() {
      // StartCoroutine runs the body up to its first yield at once, before SetGunOnCd adds the
      // entry; waiting one frame lets the loop see that entry instead of exiting immediately.
      yield return null;
      while (onCd.Count > 0) {
         var type = onCd[0].type;
         var time = this.linkedGunConfigs.First(x => x.type == type).cooldown;
         // Ten equal steps report 0 to 0.9; a 5 second cooldown gives ten 0.5 s waits, then the
         // 1.0 report and a 0.15 s pause, 5.15 s in all.
         for (var i = 0; i < 10; i++) {
            OnCooldownProgress?.Invoke(type, true, (float)i / 10);
            yield return new WaitForSeconds(time / 10);   
         }
         OnCooldownProgress?.Invoke(type, true, 1);
         yield return new WaitForSeconds(0.15f);
         onCd.RemoveAll(x => x.type == type);
         OnCooldownProgress?.Invoke(type, false, 0);
      }
      gunsCdCoroutine = null;
   }

   public List<GunConfig> GetAllLockedGuns() {
      return GunsConfig.Where(x => !UnlockedGuns.Contains(x.type)).ToList();
   }

   public List<GunType> GetForcedGuns() {
      return forcedGuns;
   }

   public void CleanForcedGuns() {
      forcedGuns.Clear();
   }

   public void UnlockNewGun(GunType type, bool free = false) {
      // When not free, GetGunConfigByType throws if the type has no config, even if the gun is
      // already owned.
      var cost = free ? 0 : GetGunConfigByType(type).cost;
      if (!IsGunUnlocked(type) && 
          cost <= CurrencyManager.GetCoins()) {
         CurrencyManager.SpendSoft(cost);
         UnlockedGuns.Add(type);
         // The whole owned list is saved as JSON under the key that Awake reads.
         GSave.Instance.PlayerDataProvider.Set(UNLOCKED_GUNS, Newtonsoft.Json.JsonConvert.SerializeObject(UnlockedGuns));
         OnNewGunUnlocked?.Invoke(type);
         forcedGuns.Add(type);
      }
   }
   
   public bool IsGunUnlocked(GunType type) {
      return UnlockedGuns.Contains(type);
   }

   public GunBase GetGunLinkByType(GunType type) => allGuns.First(x => x.type == type);
   public GunConfig GetGunConfigByType(GunType type) => GunsConfig.First(x => x.type == type);
}
