/*
 * Base behaviour for a lane-running car that owns one or more pooled car views and pushes global
 * game events into its CustomLaneRunner. While enabled it listens to EventManager events: speed
 * changes and base-state changes go into the lane runner, and stop, finish and car-destroyed
 * events drive view animations and speed tweens. CreateCarView builds the view list that
 * MainCarView and every per-view loop read, so it must run before them; CleanCars destroys the
 * views and nulls the list again. Health is summed from the main view's gun, driver and base
 * parts, and several hooks are empty virtuals for subclasses to fill.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Dreamteck.Forever;
using UnityEngine;

public class CarBase : BaseMonoBehaviour
{
    /// <summary>
    /// Speed kept apart from the lane runner's own; it is committed when a speed change completes,
    /// and during a stop it is tweened to 1 and then 0, then back to the curve-evaluated start
    /// speed on restart.
    /// </summary>
    protected float RunSpeed;
    protected float BaseSpeed;
    protected float ShopSpeed;
    [SerializeField] protected CustomLaneRunner _laneRunner;
    [SerializeField] private AnimationCurve speedCurve;
    protected List<CarViewBase> CurrentCarView { get; set; }
    [SerializeField] protected CarDriverBase driverViewLink;
    [SerializeField] protected CarDriverBase currentDriverView;
    [SerializeField] protected CarParts driverPart;
    [SerializeField] protected DriverDropType driverDropType;
    [SerializeField] protected Transform exhaustEffect;
    protected List<BulletBase> _currentBullets = new List<BulletBase>();
    protected CarState state;
    protected bool isJumper;
    protected LTDescr bounceDodgeHandler;
    /// <summary>
    /// Both resolve through MainCarView, so they need CreateCarView to have filled the view list.
    /// </summary>
    protected CarViewBase carViewLink => MainCarView;
    protected CarHealth carHealthView => MainCarView.Cfg;
    protected bool isPlayerDead => MonoBehaviourSingleton<PlayerManager>.Instance.CurrentData.IsPlayerDead();

    public bool IsCarActive
    {
        get;
        set;
    }
    
    /// <summary>
    /// The first view in the list acts as the main one: health totals, animator triggers,
    /// following, sounds and stop animations go through it only.
    /// </summary>
    public CarViewBase MainCarView => CurrentCarView.GetSafe(0);
    public bool IsReadyToFight { get; protected set; }
    public bool CanShoot { get; protected set; }
    public CustomLaneRunner LaneRunner => _laneRunner;
    protected float RunnerSpeedEvaluate => Evaluate(RunSpeed);
    public Transform Transform => CachedTransform;
    /// <summary>
    /// True once the main view's current gun, driver and base hp add up to zero or less, e.g. 0 + 0
    /// + 0.
    /// </summary>
    protected bool IsEnemyCarDestroyed => GetCurrentHp() <= 0f;

    public static event System.Action OnCarDestroyed;

    /// <summary>
    /// Maps a speed value through the inspector curve; used both for RunnerSpeedEvaluate and for
    /// the restart target in OnDeStopped.
    /// </summary>
    protected float Evaluate(float speed) => speedCurve.Evaluate(speed);

    protected virtual void Start()
    {
    }

    /// <summary>
    /// Every handler added here is removed in OnDisable, so a disabled car stops reacting to the
    /// static events; a new subscription has to be added in both places.
    /// </summary>
    protected virtual void OnEnable()
    {
        EventManager.OnLevelStart += OnLevelStarted;
        EventManager.CarDestroyedEvent += CheckCarHp;
        EventManager.OnSpeedChanged += OnRunnerSpeedChanged;
        EventManager.OnSpeedChangedComplete += OnRunnerSpeedChangedComplete;
        EventManager.PlayerCarStop += OnPlayerCarStop;
        EventManager.LevelFinished += OnPlayerCarFinish;
        EventManager.BaseStateChanged += OnBaseStateChanged;
    }


    protected virtual void OnDisable()
    {
        EventManager.OnLevelStart -= OnLevelStarted;
        EventManager.CarDestroyedEvent -= CheckCarHp;
        EventManager.OnSpeedChanged -= OnRunnerSpeedChanged;
        EventManager.OnSpeedChangedComplete -= OnRunnerSpeedChangedComplete;
        EventManager.PlayerCarStop -= OnPlayerCarStop;
        EventManager.LevelFinished -= OnPlayerCarFinish;
        EventManager.BaseStateChanged -= OnBaseStateChanged;
    }

    /// <summary>
    /// Intermediate speed updates only touch TempSpeed; the committed speed changes in
    /// OnRunnerSpeedChangedComplete.
    /// </summary>
    private void OnRunnerSpeedChanged(float val)
    {
        _laneRunner.TempSpeed = val;
    }

    private void OnRunnerSpeedChangedComplete(float val)
    {
        this.RunSpeed = val;
        _laneRunner.Speed = val;
    }

    /// <summary>
    /// Starts a fresh list, spawns the pooled view by its LinkName under this car, resets its local
    /// pose, initialises it with cfg and routes its jumper event to OnJumperCD.
    /// </summary>
    public virtual void CreateCarView(CarViewBase carViewLink, CarHealth cfg)
    {
        CurrentCarView = new List<CarViewBase>();
        var newCarView = ZPool.Create(carViewLink.LinkName, Transform);
        newCarView.Transform.localPosition = Vector3.zero;
        newCarView.Transform.localRotation = Quaternion.identity;
        newCarView.transform.localRotation = Quaternion.Euler(Vector3.zero);
        CurrentCarView.Add(newCarView.Get<CarViewBase>());
        var carview = CurrentCarView[0];
        carview.Init(cfg);

        carview.PrepareJumperEvent(OnJumperCD);
    }

    /// <summary>
    /// All views are spawned before any is initialised; the first entry of viewLinks becomes
    /// MainCarView.
    /// </summary>
    public virtual void CreateCarView(List<CarViewBase> viewLinks, CarHealth cfg)
    {
        CurrentCarView = new List<CarViewBase>();
        foreach (var viewLink in viewLinks)
        {
            var newCarView = ZPool.Create(viewLink.LinkName, Transform);
            newCarView.Transform.localPosition = Vector3.zero;
            newCarView.Transform.localRotation = Quaternion.identity;
            newCarView.transform.localRotation = Quaternion.Euler(Vector3.zero);
            CurrentCarView.Add(newCarView.Get<CarViewBase>());
        }

        foreach (var carView in CurrentCarView)
        {
            carView.Init(cfg);
            carView.PrepareJumperEvent(OnJumperCD);
        }

    }

    /// <summary>
    /// Searches the scene for a big-boss driver and starts it; does nothing if none exists.
    /// </summary>
    protected void FindBoss()
    {
        var boss = FindObjectOfType<CarDriverBigBoss>();
        if (boss != null)
            boss.StartBehaviour();
    }

    protected void OnCar30Percents() => MainCarView.CarAnimator.SetTrigger("Car30Percents");

    protected void OnCar10Percents() => MainCarView.CarAnimator.SetTrigger("Car10Percents");

    public virtual void OnJumperCD()
    {
        
    }
    /// <summary>
    /// Stops at the first view that is not destroyed, e.g. [destroyed, alive, destroyed] returns
    /// false after the second; an empty list returns true.
    /// </summary>
    public bool IsAllCarsDestroyed()
    {
        var allDestroyed = true;
        foreach (var car in CurrentCarView)
        {
            allDestroyed = car.IsCarDestroyed();
            if(allDestroyed == false)
                break;
        }
        return allDestroyed;
    }

    public virtual void EnableViews(bool enable)
    {
        foreach (var cv in CurrentCarView)
        {
            cv.CarModel.gameObject.SetActive(enable);
        }
    }
    /// <summary>
    /// Maximum hp comes only from the main view's config, summing its base, driver and gun
    /// containers.
    /// </summary>
    public float GetFullHp()
    {
        return MainCarView.Cfg.FullBaseContainer + MainCarView.Cfg.FullDriverContainer +
               MainCarView.Cfg.FullGunHp;
    }

    public float GetCurrentHp()
    {
        return MainCarView.CurrentGunHp +
               MainCarView.CurrentDriverHp +
               MainCarView.CurrentBaseHp;
    }

    /// <summary>
    /// Movement is blocked while stopped, and the matching coroutine eases the speeds down or back
    /// up.
    /// </summary>
    private void OnPlayerCarStop(bool stop, float carTimer)
    {
        _laneRunner.AllowMove = !stop;
        StartCoroutine(stop ? OnStopped(carTimer) : OnDeStopped());
        
        // A car faster than 1 first eases RunSpeed and TempSpeed to 1 over 2 seconds; after
        // carTimer seconds both fall to 0 over 1 second, unless the main view is gone by then.
        IEnumerator OnStopped(float timer)
        {
            if (_laneRunner.Speed > 1f)
            {
                DOTween.To(() => RunSpeed, x => RunSpeed = x, 1f, 2f);
                DOTween.To(() => _laneRunner.TempSpeed, x => _laneRunner.TempSpeed = x, 1f, 2f);
                MainCarView.OnSpeedDown();
            }
            

            yield return timer.Sec();
            if (MainCarView == null)
                yield break;
            DOTween.To(() => RunSpeed, x => RunSpeed = x, 0f, 1f);
            DOTween.To(() => _laneRunner.TempSpeed, x => _laneRunner.TempSpeed = x, 0f, 1f);
            MainCarView.OnCarStoped();
            
        }
        
        // Waits for the main view's run routine to finish before easing both speeds up to the
        // curve-evaluated start speed over 1 second.
        IEnumerator OnDeStopped()
        {
            yield return MainCarView.OnCarRunned();
            DOTween.To(() => RunSpeed, x => RunSpeed = x, Evaluate(GameConstants.SpeedStart), 1f);
            DOTween.To(() => _laneRunner.TempSpeed, x => _laneRunner.TempSpeed = x, Evaluate(GameConstants.SpeedStart), 1f);
        }
    }

    private void OnBaseStateChanged(BaseState state)
    {
        _laneRunner.BaseState = state;
    }

    public virtual void StartFollow()
    {
        MainCarView.StartFollow();
    }

    public virtual void CleanCars()
    {
        foreach (var el in CurrentCarView)
        {
            el.Destroy();
        }

        CurrentCarView.Clear();
        CurrentCarView = null;
    }

    public virtual void PlayBeforeShotSound()
    {
        MainCarView.PlayBeforeShotSound();
    }

    public virtual void OnLevelStarted(float delay = 0f, bool firstCar = false)
    {
    }

    /// <summary>
    /// Runs for every car on each destroyed event and returns unless this car's summed hp is zero
    /// or less; then each view still standing is broken and scaled to (0, BaseScale, 0) over 1
    /// second, flattening x and z.
    /// </summary>
    public virtual void CheckCarHp()
    {
        if(IsEnemyCarDestroyed == false)
            return;
        
        foreach (var el in CurrentCarView)
        {
            if (el.IsCarDestroyed() == false)
            {
                el.OnCarBroken();
                el.Transform.DOScale(Vector3.up * el.Cfg.BaseScale, 1f);
            }
        }
    }

    public virtual void OnEnemyCarDestroyed()
    {
    }

    public virtual void OnPlayerCarFinish()
    {
        foreach (var el in CurrentCarView)
        {
            el.OnCarRunned();
        }
    }

    public virtual void CheckDriver(Vector3 pos, GunType gType, ShootListener driverListener)
    {
    }

    public virtual void CheckPart(Vector3 pos, GunType gType, ShootListener listener)
    {
    }

    /// <summary>
    /// The global event fires once per push, then every view receives the same damage value.
    /// </summary>
    public virtual void CarPushed(float damage)
    {
        EventManager.CarPushedEvent.SafeInvoke();
        foreach (var el in CurrentCarView)
        {
            el.CarPushed(damage);
        }
    }

    /// <summary>
    /// The global event fires once per shot, then every view receives the same damage and hit
    /// position.
    /// </summary>
    public virtual void CarShooted(float damage, Vector3 pos)
    {
        EventManager.CarShootedEvent.SafeInvoke();
        foreach (var el in CurrentCarView)
        {
            el.CarShooted(damage, pos);
        }
    }

    public virtual void MovePlayerGun(Vector3 point)
    {
    }

    public virtual void PlayerHit(ShootHitType type, Vector3 pos, ShootListener listener, bool target)
    {
    }

    public virtual void EnemyHitted(ShootHitType type, Vector3 pos, ShootListener listener, GunType gunType,
            bool target)
    {
    }
}
