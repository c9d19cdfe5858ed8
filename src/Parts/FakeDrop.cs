/*
 * Turns a decorative car part into a physical drop: it copies its mesh from a prefab chosen by
 * drop type and car id, adds a Rigidbody and BoxCollider, then detaches and is blown off the car
 * on DropPart. The base class can hand over to a replacement part, called the switcher path, or
 * arm a ShootListener so a later hit calls DropPartBlowBase. Subclasses change the drop. Collector
 * boxes scatter cash and box pieces and credit coins. Enemy variants clean up at once. Gun drops
 * pass the gun on. Gas cans blow up after a five-second delay, damaging cars near them and
 * emitting particles. ConnectedToCar must be set before Start and before DropPart, because both
 * read the car from it.
 */
using System;
using System.Collections;
using UnityEngine;

public class FakeDrop : BaseMonoBehaviour
{
    public CarViewBase ConnectedToCar { get; set; }
    public bool Droped { get; protected set; }
    public ShootListener Listener => listener;

    protected UnityEngine.Rigidbody PartBody => partBody;
    public UnityEngine.Collider PartCollider => partCollider;

    [SerializeField] private DropType _dropType;
    [SerializeField] protected bool isSwitcher;
    [SerializeField] protected Transform switchTo;
    [SerializeField] private Transform disableOnDrop;

    private ShootListener listener;
    private UnityEngine.Rigidbody partBody;
    private UnityEngine.Collider partCollider;
    protected Transform dropParent;

    protected virtual void Start()
    {
        // Picks the source prefab: collectible and nitro drops use their own container. Car-part
        // drops map the car id to a part container, with unlisted ids falling back to the generic
        // part. MONEY gets no Init, so it has no body or collider.
        if (_dropType == DropType.COLLECTBALE_PART || _dropType == DropType.NITRO)
        {
            Init(Static.BodyParts.GET_BODY_CONTAINER(_dropType), Static.BodyParts.GET_BODY_CONTAINER_MAT(_dropType));
        }
        else if (_dropType == DropType.COLLECTBALE_PART_OF_CAR)
        {
            switch (ConnectedToCar.myId)
            {
                case 3:
                    Init(Static.BodyParts.GET_BODY_CONTAINER(DropType.COLLECTBALE_PART), Static.BodyParts.GET_BODY_CONTAINER_MAT(DropType.COLLECTBALE_PART));
                    break;
                case 4:
                    Init(Static.BodyParts.GET_BODY_CONTAINER(DropType.COLLECTBALE_PART_BARREL), Static.BodyParts.GET_BODY_CONTAINER_MAT(DropType.COLLECTBALE_PART_BARREL));
                    break;
                case 6:
                    Init(Static.BodyParts.GET_BODY_CONTAINER(DropType.COLLECTBALE_PART_INTERCOOLER), Static.BodyParts.GET_BODY_CONTAINER_MAT(DropType.COLLECTBALE_PART_INTERCOOLER));
                    break;
                case 12:
                    Init(Static.BodyParts.GET_BODY_CONTAINER(DropType.COLLECTBALE_PART_SPOILER), Static.BodyParts.GET_BODY_CONTAINER_MAT(DropType.COLLECTBALE_PART_SPOILER));
                    break;
                case 17:
                    Init(Static.BodyParts.GET_BODY_CONTAINER(DropType.COLLECTBALE_PART_TB03), Static.BodyParts.GET_BODY_CONTAINER_MAT(DropType.COLLECTBALE_PART_TB03));
                    break;
                case 11:
                case 13:
                case 16:
                case 22:
                case 7:
                    Init(Static.BodyParts.GET_BODY_CONTAINER(DropType.COLLECTBALE_PART_HOOD_FRONT), Static.BodyParts.GET_BODY_CONTAINER_MAT(DropType.COLLECTBALE_PART_HOOD_FRONT));
                    break;
                case 8:
                    Init(Static.BodyParts.GET_BODY_CONTAINER(DropType.COLLECTBALE_PART_SIGN), Static.BodyParts.GET_BODY_CONTAINER_MAT(DropType.COLLECTBALE_PART_SIGN));
                    break;
                default:
                    Init(Static.BodyParts.GET_BODY_CONTAINER(DropType.COLLECTBALE_PART), Static.BodyParts.GET_BODY_CONTAINER_MAT(DropType.COLLECTBALE_PART));
                    break;
            }
        }
        else if (_dropType != DropType.MONEY)
        {
            // Switchers get only physics components and keep their own mesh.
            if (!isSwitcher)
                Init(Static.BodyParts.GET_BODY_BY_TYPE(_dropType, ConnectedToCar.myId), null);
            else
                Init();
        }
    }

    /// <summary>
    /// Once dropped, yaw eases toward 0 by 2% per physics step while the listener cannot hit. Any
    /// speed below 0.4 is cut by 40% per step, so 0.3 becomes 0.18, then about 0.108, settling the
    /// part.
    /// </summary>
    protected void FixedUpdate()
    {
        if (Droped && !listener.CanHit)
            transform.eulerAngles =
                new Vector3(transform.eulerAngles.x,
                    Mathf.LerpAngle(transform.eulerAngles.y, 0, 0.02f),
                    transform.eulerAngles.z);
        if (Droped && partBody.velocity.magnitude < 0.4f) partBody.velocity -= 0.4f * partBody.velocity;
    }

    public virtual void CleanDrop()
    {
        Droped = false;
        ConnectedToCar = null;
    }

    protected void DisableOnDroping()
    {
        if (disableOnDrop != null)
            disableOnDrop.SetChildrenActive(false);
    }

    public virtual void DropPartBlowBase(Vector3 center)
    {
        DropPart(center);
    }

    public virtual void DropPart(Vector3 carCenter, bool onFinish = false)
    {
        DropFX();

        // The old parent is kept so gas cans can later read the car's tag through
        // dropParent.parent.
        dropParent = transform.parent;
        transform.SetParent(null);
        gameObject.SetActive(true);

        if (!isSwitcher)
            partBody.isKinematic = false;

        Droped = true;

        // A finishing drop explodes from just beside the part with radius 1. Otherwise the blast
        // comes from the car centre with radius 6, both with 0.5 upward modifier.
        if (onFinish)
            partBody.AddExplosionForce(30, transform.position + Vector3.one, 1, 0.5f, ForceMode.Impulse);
        else
            partBody.AddExplosionForce(30, carCenter, 6, 0.5f, ForceMode.Impulse);

        ConnectedToCar
            .GetComponent<CarRigidbodyController>()
            .AddTorque(Static.CAR.DROP.DROP_TORQUE);

		// The switcher path passes the part's rotation to switchTo, attaches it to the car and
		// then clears and hides this object. CleanDrop runs after the car reference is last used.
		if (isSwitcher)
		{
			switchTo.SetRigidBodyLocalRot(transform.rotation)
				.transform.SetParent(ConnectedToCar.transform);
			CleanDrop();
			gameObject.SetActive(false);
		}
		else
		{
			if (switchTo != null)
			{
				DisableOnDroping();
				switchTo.gameObject.SetActive(true);
				partBody.isKinematic = false;
			}

            // Arms the listener and routes its collision callback to DropPartBlowBase, so a later
            // hit re-runs the drop from that point.
            listener.CanHit = true;
            listener.OnCollisionEnterAction = DropPartBlowBase;
        }
    }

    protected void DropFX()
    {
        foreach (var fx in GetComponentsInChildren<ParticleSystem>())
            fx.Play();
    }

    #region Necessary For Prefab

    /// <summary>
    /// Must run before FixedUpdate or DropPart, since partBody and partCollider are only set here.
    /// When no material renderer is passed, the one on the drop prefab is used.
    /// </summary>
    protected void Init(GameObject drop, MeshRenderer render)
    {
        gameObject.SetActive(true);

        if (render == null)
            render = drop.GetComponent<MeshRenderer>();

        gameObject.GetComponent<MeshFilter>().sharedMesh = drop.GetComponentInChildren<MeshFilter>().sharedMesh;
        gameObject.GetComponent<MeshRenderer>().sharedMaterial = render.sharedMaterial;

        listener =
            drop.GetComponent<ShootListener>() ?
            gameObject.AddComponent<ShootListener>() :
            null;
        partBody = gameObject.AddComponent<UnityEngine.Rigidbody>();
        partCollider = gameObject.AddComponent<BoxCollider>();
    }

    private void Init()
    {
        gameObject.SetActive(true);

        partBody = gameObject.AddComponent<UnityEngine.Rigidbody>();
        partCollider = gameObject.AddComponent<BoxCollider>();
    }

    #endregion
}

/// <summary>
/// Box drop that bursts into cash and box pieces and credits coins once per drop.
/// </summary>
public class FakeDropCollectorBox : FakeDrop
{
    /// <summary>
    /// Static, so it is shared by every collector box; it is cleared after each payout and in
    /// CleanDrop, making subscriptions one-shot.
    /// </summary>
    public static event Action OnAddedCoins;

    protected int ADD_COINS;
    [Space] [SerializeField] protected Transform defaultBox;
    [SerializeField] protected Transform bodiesRoot;
    [SerializeField] protected Transform cashRoot;
    [SerializeField] protected Transform cashFxRoot;
    [Space] [SerializeField] protected System.Collections.Generic.List<UnityEngine.Rigidbody> boxBodies;
    [SerializeField] protected System.Collections.Generic.List<UnityEngine.Rigidbody> cashBodies;

    protected override void Start()
    {
        Init(Static.MAIN_DATA.CASH_PARTICLE_BODY, null);
        // The coin amount depends on the car id, so ConnectedToCar must already be set here.
        ADD_COINS = Static.BodyParts.GetBodyCollectorBoxCash(ConnectedToCar.myId);
    }

    /// <summary>
    /// Returns every piece to its root at local zero, inactive, so the box can be reused. Null
    /// entries are skipped.
    /// </summary>
    public override void CleanDrop()
    {
        base.CleanDrop();
        OnAddedCoins = null;
        foreach (var item in boxBodies)
        {
            if (item != null)
            {
                item.transform.SetParent(bodiesRoot);
                item.transform.localPosition = Vector3.zero;
                item.gameObject.SetActive(false);
            }
        }
        foreach (var item in cashBodies)
        {
            if (item != null)
            {
                item.transform.SetParent(cashRoot);
                item.transform.localPosition = Vector3.zero;
                item.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Calls action with arg after the given seconds of scaled time.
    /// </summary>
    protected IEnumerator Delay<T>(T arg, float seconds, Action<T> action)
    {
        yield return new WaitForSeconds(seconds);
        action(arg);
    }

    protected void FireAddCoins()
    {
        PlayersDataController.playerData.BalanceData.AddCoins(ADD_COINS);
        OnAddedCoins?.Invoke();
        OnAddedCoins = null;
    }

    public override void DropPart(Vector3 carCenter, bool onFinish = false)
    {
        defaultBox.gameObject.SetActive(false);
        DropFX();
        gameObject.SetActive(true);
        // Each cash body flies outward from the car at speed 6, then gets an impulse of 48. After
        // one second it is moved under cashFxRoot, hidden, and pushed again. The car gets one
        // torque kick per body.
        for (int i = cashBodies.Count - 1; i >= 0; --i)
        {
            var body = cashBodies[i];
            body.isKinematic = false;
            body.transform.SetParent(null, true);
            body.gameObject.SetActive(true);
            body.velocity = (body.transform.position - carCenter).normalized * 6;
            body.AddExplosionForce(48, carCenter, 6, 48, ForceMode.Impulse);
            StartCoroutine(Delay(body, 1, (arg) =>
            {
                body.transform.SetParent(cashFxRoot);
                body.gameObject.SetActive(false);
                body.AddExplosionForce(30, body.transform.position, 3, 30, ForceMode.Impulse);
            }));
            ConnectedToCar.GetComponent<CarRigidbodyController>().AddTorque(Static.CAR.DROP.DROP_TORQUE);
        }
        foreach (var body in boxBodies)
        {
            body.isKinematic = false;
            body.transform.SetParent(null, true);
            body.gameObject.SetActive(true);
            body.AddExplosionForce(30, carCenter, 6, 30, ForceMode.Impulse);
            ConnectedToCar
                .GetComponent<CarRigidbodyController>()
                .AddTorque(Static.CAR.DROP.DROP_TORQUE);
        }

		// Coins are credited before the base reset clears ConnectedToCar, which the loops above
		// still need.
		FireAddCoins();
		base.CleanDrop();
	}
}

/// <summary>
/// Enemy drop that detaches, blasts away and then hides at once, without keeping dropParent or
/// arming a listener.
/// </summary>
public class FakeDropEnemyBase : FakeDrop
{
    public override void DropPartBlowBase(Vector3 center)
    {
        DropPart(center);
    }

    public override void DropPart(Vector3 carCenter, bool onFinish = false)
    {
        DropFX();

        transform.SetParent(null);
        gameObject.SetActive(true);

        if (!isSwitcher)
            PartBody.isKinematic = false;

        Droped = true;

        if (onFinish)
            PartBody.AddExplosionForce(30, transform.position + Vector3.one, 1, 0.5f, ForceMode.Impulse);
        else
            PartBody.AddExplosionForce(30, carCenter, 6, 0.5f, ForceMode.Impulse);

        // Applies torque through the car's own Rigidbody, unlike the base, which uses
        // CarRigidbodyController.
        ConnectedToCar.GetComponent<UnityEngine.Rigidbody>().AddTorque(Static.CAR.DROP.DROP_TORQUE);

        CleanDrop();

        gameObject.SetActive(false);
    }
}

public class FakeDropEnemyBaseCollectorBox : FakeDropCollectorBox
{
    public override void DropPartBlowBase(Vector3 center)
    {
        DropPart(center);
    }

    /// <summary>
    /// Same scatter as the collector box but with no coin credit and no reset of pieces; only the
    /// car link is cleared.
    /// </summary>
    public override void DropPart(Vector3 carCenter, bool onFinish = false)
    {
        defaultBox.gameObject.SetActive(false);
        DropFX();
        gameObject.SetActive(true);
        for (int i = cashBodies.Count - 1; i >= 0; --i)
        {
            var body = cashBodies[i];
            body.isKinematic = false;
            body.transform.SetParent(null, true);
            body.gameObject.SetActive(true);
            body.velocity = (body.transform.position - carCenter).normalized * 6;
            body.AddExplosionForce(48, carCenter, 6, 48, ForceMode.Impulse);
            StartCoroutine(Delay(body, 1, (arg) =>
            {
                body.transform.SetParent(cashFxRoot);
                body.gameObject.SetActive(false);
                body.AddExplosionForce(30, body.transform.position, 3, 30, ForceMode.Impulse);
            }));
            ConnectedToCar
                .GetComponent<CarRigidbodyController>()
                .AddTorque(Static.CAR.DROP.DROP_TORQUE);
        }
        foreach (var body in boxBodies)
        {
            body.isKinematic = false;
            body.transform.SetParent(null, true);
            body.gameObject.SetActive(true);
            body.AddExplosionForce(30, carCenter, 6, 30, ForceMode.Impulse);
            ConnectedToCar
                .GetComponent<CarRigidbodyController>()
                .AddTorque(Static.CAR.DROP.DROP_TORQUE);
        }
        ConnectedToCar = null;
    }
}

/// <summary>
/// Enemy gas can that blows up once, five seconds after its first blow trigger.
/// </summary>
public class FakeDropEnemyBaseGasCan : FakeDrop
{
    [SerializeField] private Transform blowFxRoot;
    private Coroutine blowCoroutine;
    private bool blowed;

    protected override void Start()
    {
        Init(
            Static.BodyParts.GET_BODY_CONTAINER(DropType.GASCAN),
            Static.BodyParts.GET_BODY_CONTAINER_MAT(DropType.GASCAN));
    }

    public override void DropPart(Vector3 carCenter, bool onFinish = false)
    {
        base.DropPart(carCenter, onFinish);
    }

    /// <summary>
    /// Checks for nearby player cars, waits 5 s, then damages the selected player car by a random
    /// amount. It shows the blast effect at the can, emits face particles and hides the can. The
    /// tag becomes the parent car's tag with "Car " or "Car" removed, so "Car X" gives "X"; it
    /// stays "Plain" when switchTo is set.
    /// </summary>
    private IEnumerator Blow()
    {
        CheckAround();
        yield return new WaitForSeconds(5);

        blowed = true;
        PlayersDataController.playerData
            .GaragePlayerData
            .DamageSelectedCar(Static.COMPONENTS.EXPLOSIVE_COMPONENT.RandomGasCanDamageRange);
        blowFxRoot.SetParent(null);
        blowFxRoot.position = transform.position;
        blowFxRoot.gameObject.SetActive(true);

        string additionalTag = "Plain";
        if (switchTo == null)
            additionalTag = dropParent.parent.gameObject.tag.Replace("Car ", "").Replace("Car", "");

        // Particles are emitted from the first active FakeDropGasCan found in the scene, not from
        // this object.
        FindObjectOfType<FakeDropGasCan>(false)
            .GetComponent<ParticleSystem>()
            .Emit(FaceControler.Instance.GetRandomBodyPart(
                Static.BodyParts.GET_BODY_TAG(
                    DropType.GASCAN,
                    additionalTag)));

        CleanDrop();
        Droped = false;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// blowCoroutine guards against starting a second Blow for repeated hits.
    /// </summary>
    public override void DropPartBlowBase(Vector3 center)
    {
        if (blowCoroutine == null)
            blowCoroutine = StartCoroutine(Blow());
    }

    /// <summary>
    /// Searches layer 14 (mask 2 &lt;&lt; 13) within the damage radius, ignoring triggers. If any
    /// player car is found, each enemy view gets a damage indicator when a ray toward it hits
    /// nothing on layer 15 within that radius.
    /// </summary>
    private void CheckAround()
    {
        UnityEngine.Collider[] playerCars = Physics.OverlapSphere(
            transform.position,
            Static.COMPONENTS.EXPLOSIVE_COMPONENT.CAN_DAMAGE_RAIDUS,
            2 << 13,
            QueryTriggerInteraction.Ignore);

        if (playerCars.Length > 0 && !blowed && EnemyCarViewController.Instance != null)
        {
            for (int i = 0; i < EnemyCarViewController.Instance.Views.Count; i++)
            {
                if (!Physics.Raycast(
                        transform.position,
                        (EnemyCarViewController.Instance.Views[i].transform.position - transform.position).normalized,
                        Static.COMPONENTS.EXPLOSIVE_COMPONENT.CAN_DAMAGE_RAIDUS,
                        1 << 15))
                {
                    if (DamageIndicator.Instance != null)
                        DamageIndicator.Instance.SetDamage(EnemyCarViewController.Instance.Views[i].transform.position);
                }
            }
            return;
        }

        if (!blowed && blowCoroutine != null)
            StartCoroutine(Blow());
    }
}

/// <summary>
/// Captures the car before the base drop, which can clear ConnectedToCar on the switcher path, then
/// hands it to the gun.
/// </summary>
public class FakeDropEnemyGun : FakeDrop
{
    [SerializeField] private EnemyCarGunBase gun;
    public override void DropPart(Vector3 carCenter, bool onFinish = false)
    {
        var car = ConnectedToCar;
        base.DropPart(carCenter, onFinish);
        gun.AddGunScript(car);
    }
}

public class FakeDropGasCan : FakeDrop
{
    [UnityEngine.Range(0.01f, 1f)]
    [SerializeField] private float damageHp = 1f;
    [SerializeField] private Transform blowFxRoot;
    private Coroutine blowCoroutine;

    protected override void Start()
    {
        Init(
            Static.BodyParts.GET_BODY_CONTAINER(DropType.GASCAN),
            Static.BodyParts.GET_BODY_CONTAINER_MAT(DropType.GASCAN));
    }

    /// <summary>
    /// The car is captured first because the base drop may clear ConnectedToCar. Face particles are
    /// emitted only when that car is both out of control and over-hit.
    /// </summary>
    public override void DropPart(Vector3 carCenter, bool onFinish = false)
    {
        var car = ConnectedToCar;
        base.DropPart(carCenter, onFinish);
        if (FaceControler.Instance != null && car.outOfControl && car.overHit)
        {
            string additionalTag = "Plain";
            if (switchTo == null)
                additionalTag = dropParent.parent.gameObject.tag.Replace("Car ", "").Replace("Car", "");

            GetComponent<ParticleSystem>().Emit(FaceControler.Instance.GetRandomBodyPart(
                Static.BodyParts.GET_BODY_TAG(DropType.GASCAN, additionalTag),
                true));
        }
    }

    public override void DropPartBlowBase(Vector3 center)
    {
        if (blowCoroutine == null)
            blowCoroutine = StartCoroutine(Blow());
    }

    /// <summary>
    /// After 5 s the can shows its blast and emits particles. Under-car colliders in range damage
    /// their parent part by GasCanDamageRange times 5. The first other collider found triggers one
    /// DamageCloserCars call with 100, guarded by carsDamaged.
    /// </summary>
    private IEnumerator Blow()
    {
        yield return new WaitForSeconds(5);
        blowFxRoot.SetParent(null);
        blowFxRoot.position = transform.position;
        blowFxRoot.gameObject.SetActive(true);

        string additionalTag = "Plain";

        if (switchTo == null) additionalTag = dropParent.parent.gameObject.tag.Replace("Car ", "").Replace("Car", "");

        FindObjectOfType<FakeDropGasCan>(false)
            .GetComponent<ParticleSystem>()
            .Emit(FaceControler.Instance.GetRandomBodyPart(
                Static.BodyParts.GET_BODY_TAG(
                    DropType.GASCAN,
                    additionalTag)));

        Collider[] colls = Physics.OverlapSphere(transform.position, Static.COMPONENTS.EXPLOSIVE_COMPONENT.CAN_DAMAGE_RAIDUS, 2 << 13);
        bool carsDamaged = false;

        foreach (var item in colls)
        {
            if (item != null)
                if (Static.COMPONENTS.UNDER_CAR_COLLIDER.Equals(item.gameObject.tag))
                {
                    DestroyableCarPartBase car = item.transform.parent.GetComponent<DestroyableCarPartBase>();
                    if (car != null)
                        car.Damage(Static.COMPONENTS.EXPLOSIVE_COMPONENT.GasCanDamageRange * 5f);
                }
                else
                {
                    if (PlayersDataController.playerData != null && !carsDamaged)
                    {
                        carsDamaged = true;
                        EnemyCarViewController.Instance.DamageCloserCars(transform.position, Static.COMPONENTS.EXPLOSIVE_COMPONENT.CAN_DAMAGE_RAIDUS, 100);
                    }
                }
        }
        CleanDrop();
        gameObject.SetActive(false);
    }
}
