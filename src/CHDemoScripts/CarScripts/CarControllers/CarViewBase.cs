/*
 * A car's visual and gameplay state. It holds scene references for the car (particles, collider,
 * animator, parts and character slots) and three hit-point pools seeded from a CarHealth config,
 * and it fires animator triggers for movement. Most stats and hooks are virtual with zero, null or
 * empty defaults, for subclasses to override. Init must run first, because it sets the config and
 * the pools before calling OnCarCreated. Destruction runs once: DestroyCar drops the drivers if
 * needed, sets the destroyed flag and raises OnDeathAnimationComplete, while damage is reported
 * through the static OnCarDamaged event as a fraction of hit points.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrideRen;
using ScriptableData;
using UnityEngine;
using Random = UnityEngine.Random;

public class CarViewBase : BaseMonoBehaviour
{
    protected CarHealth CurrentCarConfig { get; set; }
    private static SupDropType PreviousSupDropType { get; set; }

    [SerializeField] protected ParticleSystem smoke;
    [SerializeField] protected ParticleSystem sparks;
    [Space]
    [SerializeField]
    protected List<GameObject> allThorns;

    [Space]
    [SerializeField]
    protected BoxCollider carCollider;
    public BoxCollider CarCollider => carCollider;
    [Space]
    [SerializeField]
    protected List<CarParts> currentParts;
    public List<CarParts> CurrentParts => currentParts;
    [SerializeField]
    protected List<MeshRenderer> changeCarMatsHere;
    [Space]
    [SerializeField]
    private Transform partsRoot;
    [SerializeField]
    private List<Transform> disableOnBlow;

    [SerializeField] private List<EnemyCarGunBase> carGuns;
    [SerializeField] private List<SupDropConfig> _supDropConfigs;

    [Space]
    [SerializeField]
    private FakeDrop carCaseRoot;

    [Space]
    [SerializeField]
    protected Animator carAnimator;
    public Animator CarAnimator => carAnimator;

    [Space]
    [SerializeField]
    protected List<CarCharSlot> charSlots;

    
    
    public virtual Transform GunRoot => null;
    public virtual Transform FakeGunRoot => null;
    public virtual Transform BulletStartRoot => null;
    public List<MeshRenderer> ChangeCarMatsHere => changeCarMatsHere;
    
    public virtual GunBase CurrentSelectedGun { get; protected set; }

    public virtual float GunDamage => 0;
    public virtual float ShotCd => 0;
    public virtual float ShotFlyTime => 0;

    public virtual int ClipSize => 0;
    public virtual float ReloadCd => 0;
    public virtual CarType CurrentCarType => default;
    public virtual float ShotDelay => 0;
    public virtual float PushDamage => 0;
    
    private bool IsThornsOn { get; set; }

    public virtual float PushCdMin => 0;
    public virtual float PushCdMax => 0;
    /// <summary>
    /// Backed by currentHp, which is separate from CurrentBaseHp; the push and shot handlers below
    /// change only CurrentBaseHp, never this value.
    /// </summary>
    public virtual float CurrentCarHP
    {
        get => currentHp;
        set => currentHp = value;
    }
    public virtual float FullCarHp => 0;

    private bool IsDestoyed { get; set; }
    private List<CarDriverBase> _generatedChars=new List<CarDriverBase>();
    public List<CarDriverBase> drivers => _generatedChars;

    [SerializeField] private List<DestroyableCarPartBase> parts;
    public List<DestroyableCarPartBase> Parts => parts;
    public CarParts driverPart;
    public int myId;
    public bool outOfControl;
    public bool overHit;

    private float currentHp;
    
    /// <summary>
    /// Static, so each subscriber hears damage from every car; the float is CurrentCarHP /
    /// FullCarHp.
    /// </summary>
    public static event Action<bool, float> OnCarDamaged;
    private float DamageMp;

    [SerializeField] private Transform carModel;
    [SerializeField] private Rigidbody rb;
    [SerializeField] private Vector3 endPos;
    [SerializeField] private float runDelay;
    private Action jumperAction;

    public static event Action<bool> OnAbilityActiveState;
    public event Action OnDeathAnimationComplete;

    public CarHealth Cfg => CurrentCarConfig;
    public float CurrentBaseHp { get; private set; }
    public float CurrentDriverHp { get; private set; }
    public float CurrentGunHp { get; private set; }
    public Transform CarModel => carModel;
    public Rigidbody Rb => rb;
    public Transform Transform => CachedTransform;
    public string LinkName => ZPool.Link(gameObject);
    public Vector3 EndPos => endPos;
    [SerializeField] private Vector2 offsetMove;
    public Vector2 GetOffsetMove() => offsetMove;

    public Vector3 StartPos
    {
        get => CachedTransform.localPosition;
        set => CachedTransform.localPosition = value;
    }

    /// <summary>
    /// Every pool starts full from the config, and all of them are set before OnCarCreated so that
    /// overrides can read Cfg and the pools.
    /// </summary>
    public void Init(CarHealth cfg)
    {
        CurrentCarConfig = cfg;
        CurrentBaseHp = cfg.FullBaseContainer;
        CurrentDriverHp = cfg.FullDriverContainer;
        CurrentGunHp = cfg.FullGunHp;
        OnCarCreated(cfg);
    }

    public void PrepareJumperEvent(Action onJumper) => jumperAction = onJumper;

    /// <summary>
    /// Subtracts with no clamp, so the pool can go below zero, and no damage event is raised.
    /// </summary>
    public void CarPushed(float damage) => CurrentBaseHp -= damage;

    /// <summary>
    /// The hit position is ignored; a shot lowers the base pool exactly as a push does.
    /// </summary>
    public void CarShooted(float damage, Vector3 pos) => CurrentBaseHp -= damage;

    public void OnSpeedDown() => carAnimator.SetTrigger("SpeedDown");

    public void OnCarStoped() => carAnimator.SetTrigger("Stop");

    /// <summary>
    /// Returns runDelay.Sec() so that a coroutine can yield on it and wait after starting the Run
    /// state.
    /// </summary>
    public WaitForSeconds OnCarRunned()
    {
        carAnimator.SetTrigger("Run");
        return runDelay.Sec();
    }

    public void OnCarBroken() => DestroyCar();

    public void CarWalk() => carAnimator.SetTrigger("Walk");

    public void CarStop() => carAnimator.SetTrigger("Stop");

    public void ChangeMainGoState(bool state) => gameObject.SetActive(state);

    /// <summary>
    /// Needs CurrentSelectedGun to be set, since the base class never assigns it.
    /// </summary>
    public void PlayBeforeShotSound() => CurrentSelectedGun.PlayBeforeShotSound();

    /// <summary>
    /// Points the shared camera singleton at this car's transform and turns following on.
    /// </summary>
    public void StartFollow()
    {
        CameraController.Instance.FollowTarget = CachedTransform;
        CameraController.Instance.SetCameraFollow(true);
    }

    /// <summary>
    /// Returns the object to its pool through the ZPool component, which must sit on the same
    /// GameObject.
    /// </summary>
    public void Destroy() => GetComponent<ZPool>().Release();

    protected virtual void OnEnable()
    {
    }

    protected virtual void OnDisable()
    {
        
    }

    public virtual void OnCarCreated(CarHealth cfg)
    {
        
    }

    public void UpdateColor()
    {
        ChangeCarColor();
    }

    protected virtual void ChangeCarColor()
    {
        
    }

    private void CheckThorns()
    {
    }

    public void CheckForRoofJumper()
    {
    }

  

    private void ConnectParts()
    {
    }

    /// <summary>
    /// Walks every enemy car marked triggerByPlayerOrCar and scans its disableOnBlow list. An
    /// inactive entry on an exploded car is removed, then the loop breaks, because removing during
    /// a foreach would break the enumerator; so at most one entry per car goes per call. The nested
    /// catches log the error at each level, so that one failing car or entry does not stop the
    /// rest.
    /// </summary>
    private void CheckGasCans()
    {
        try
        {
            foreach (var car in GameController.enemyCars)
            {
                try
                {
                    if (!car.triggerByPlayerOrCar) continue;
                    foreach (var gC in car.carView.disableOnBlow)
                        try
                        {
                            // Unity's bool conversion also skips transforms that have been
                            // destroyed.
                            if (!gC) continue;
                            if (!gC.gameObject.activeSelf)
                            {
                                if (!car.IsExplode) continue;

                                car.carView.disableOnBlow.Remove(gC);
                                break;
                            }
                        }
                        catch (Exception e)
                        {
                            DebugTools.LogError(e);
                        }
                }
                catch (Exception e)
                {
                    DebugTools.LogError("zz");
                    DebugTools.LogError(e);
                }
            }
        }
        catch (Exception e)
        {
            DebugTools.LogError("zzz");
            DebugTools.LogError(e);
        }
    }

    public void ClearOwner(BulletBase bullet)
    {
        bullet.ClaimBullet(null);
    }

    public bool IsThisCarCharacter(CarDriverBase d)
    {
        return _generatedChars != null && _generatedChars.Contains(d);
    }

    public void CreateBlowFx(GameObject flowLink, Vector3 position)
    {
    }

    public void UpdateCharAnimations()
    {
    }

    /// <summary>
    /// Loops over a ToList copy so that it still works if dropping a driver changes
    /// _generatedChars.
    /// </summary>
    public void DropCharacters(DriverDropType type)
    {
        foreach (var d in _generatedChars.ToList())
            d.DropDriver(type);
    }


    public virtual bool IsDriverDead()
    {
        return false;
    }

    public void StartCharBehaviours()
    {
    }

    public virtual void CleanCarView()
    {
    }

    protected virtual void OnPlayedDead()
    {
    }

    public bool IsCarDestroyed()
    {
        return IsDestoyed;
    }

    /// <summary>
    /// The flag guard makes repeat calls do nothing. Drivers are dropped only when IsDriverDead is
    /// false, and in the base class it is always false. The flag is set before CarDestroyed, so a
    /// handler that calls back in returns early.
    /// </summary>
    public void DestroyCar()
    {
        if (IsDestoyed) return;
        var isPlayer = tag.Equals("Player");

        if (!IsDriverDead())
            DriverKilled();

        IsDestoyed = true;
        CarDestroyed(isPlayer);
    }

    /// <summary>
    /// The catch keeps a subscriber that throws from aborting the caller. With the base FullCarHp
    /// of zero the ratio is infinity or NaN, so overrides must give a nonzero maximum.
    /// </summary>
    protected void FireOnCarDamage(bool isBot)
    {
        try
        {
            OnCarDamaged?.Invoke(isBot, CurrentCarHP / FullCarHp);
        }
        catch (Exception e)
        {
            DebugTools.LogError(e);
        }
    }

    /// <summary>
    /// Smoke is on only strictly between 30% and 50% health, and sparks come on at or below 30% and
    /// are never turned off here. For example, at 40% smoke is on and sparks are unchanged; at 25%
    /// smoke is off and sparks are on.
    /// </summary>
    protected void CheckFXDamage()
    {
        var hpPercent = CurrentCarHP / FullCarHp;
        smoke.gameObject.SetActive(hpPercent > 0.3f && hpPercent < 0.5f);
        if (hpPercent <= 0.3f)
            if (!sparks.gameObject.activeSelf)
                sparks.gameObject.SetActive(true);
    }

    /// <summary>
    /// charSlots and _generatedChars are matched by index, so every slot that is hit needs a driver
    /// at the same index. The hit flag is cleared first, so each hit counts once. Damage is the
    /// driver's CurrentHpPercent times class Health minus the customization reduction, raised to 1
    /// if not positive. For example, with Health 10, a reduction of 4 and a percent of 0.5, TakeHit
    /// gets 3; a reduction of 12 gives -2, which becomes 1, so TakeHit gets 0.5.
    /// </summary>
    public void CheckCarChars()
    {
        for (var i = 0; i < charSlots.Count; i++)
        {
            var slot = charSlots[i];
            if (!slot.IsHit) continue;

            slot.SetHit(false);

            var driver = _generatedChars[i];
            // Skips slots whose driver is missing, destroyed or already at zero health.
            if (!driver || driver.Health <= 0) continue;

            var driverHealth = driver.Class.Health;
            var driverHit = driverHealth - GameController.Instance.playerCustomization.DamageReducedByCharacter;
            if (driverHit <= 0) driverHit = 1;
            driver.TakeHit(driver.CurrentHpPercent * driverHit);

            try
            {
                // The drop is wrapped in a catch so that an error while leaving the car does not
                // stop the remaining slots.
                if (driver.Class.Health <= 0)
                    driver.DropCar();
            }
            catch (Exception e)
            {
                DebugTools.LogError(e);
            }
        }
    }

    public virtual bool DamageCar(float damage)
    {
        return false;
    }

    public virtual void OnCarRoadPush()
    {

    }

    public virtual void StartCurrentGunBullet(Vector3 toPos, ShootListener hittedListener, ShootHitType type, bool target)
    {
    }


    public virtual void StartBehaviour()
    {

    }


    public virtual void StopBehaviour()
    {

    }


    public void DropAllParts(bool isDriverKilled, bool isPlayer)
    {

    }


    private void DriverKilled()
    {
        DropCharacters(DriverDropType.Car);
    }


    /// <summary>
    /// isPlayer is not used here; only the death event is raised.
    /// </summary>
    private void CarDestroyed(bool isPlayer)
    {
        OnDeathAnimationComplete?.Invoke();
    }
}
