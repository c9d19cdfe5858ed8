/*
 * Models a driver that sits in a car. It holds the driver's config and reads health through it.
 * Update keeps a hit flag set for about one second after each hit. Hits spawn particle effects
 * taken from a pool or newly created. Dropping detaches the driver from its car, and a blow pushes
 * the ragdoll root with an impulse. Health, CurrentHpPercent and TakeHit read CurrentDriverConfig,
 * which SetDriverConfig sets.
 */
using System.Collections;
using System.Collections.Generic;
using Core;
using UnityEngine;

public class CarDriverBase : BaseMonoBehaviour
{
	[SerializeField] private OutfitController _outfitController;
	[SerializeField] private SkinnedMeshRenderer characterSkinRenderer;
	[Space]
	[SerializeField] protected Animator _driverAnimator;
	[SerializeField] protected Rigidbody _rootBody;
	[SerializeField] protected List<BodiesMP> _otherBodies;
	[Space]
	[SerializeField] protected ParticlesPoolObject _hitFxLink;

	/// <summary>
	/// Hit effects are popped from this stack when any are available; otherwise OnDriverHit
	/// instantiates a fresh copy of _hitFxLink.
	/// </summary>
	private Stack<ParticlesPoolObject> _hitFxPool = new Stack<ParticlesPoolObject>();
	private bool BloodFxOn => _outfitController != null &&
	                          _outfitController.IsSaveableMaterialEquipped(CharacterOutfitSaveData.MaterialTypes.Blood);

	public SkinnedMeshRenderer CharacterSkinRenderer => characterSkinRenderer;

	public bool IsVisible { get; set; } = true;
	public CarDriverConfig CurrentDriverConfig { get; private set; }
	public CharacterSocketBase CurrentSocket { get; set; }
	public ShootListener WaitForPart { get; set; }
	public bool isDroped;
	public PartsAgregator partsAgregator;

	public CarViewBase ConnectedToCar { get; set; }

	[SerializeField] private Outline _outline;
	private bool displayOutline;

	private float HitMaxCd = 1f;
	private float HitCurrentCd;
	private bool updateOn;

	private bool hitted;

	private bool Hitted
	{
		get => hitted;
		set => hitted = value;
	}

	/// <summary>
	/// While Hitted is false, the timer is held at HitMaxCd. Once OnDriverHit sets the flag, the
	/// timer counts down by deltaTime and clears the flag after it runs out. With HitMaxCd at 1 and
	/// 60 fps, the flag stays set for about 60 frames.
	/// </summary>
	protected virtual void Update()
	{
		if (!Hitted)
		{
			HitCurrentCd = HitMaxCd;
			return;
		}

		if (HitCurrentCd > 0)
		{
			HitCurrentCd -= Time.deltaTime;
			return;
		}

		Hitted = false;
	}

	protected virtual void Start()
	{
	}

	#region MonoBehaviour

	protected void OnEnable()
	{
		if (_driverAnimator) _driverAnimator.enabled = true;

		if (characterSkinRenderer)
			characterSkinRenderer.enabled = true;

		if (_outline)
			_outline.OutlineColor = Constants.UI.OutlineColorBlue;
	}

	protected void OnDisable()
	{
		if (characterSkinRenderer)
			characterSkinRenderer.enabled = true;

		// Resetting visibility and re-enabling the renderer here means a pooled driver comes back
		// visible the next time it is enabled.
		IsVisible = true;

		if (characterSkinRenderer)
			UpdateCharMat(characterSkinRenderer.material);
	}

	#endregion

	#region CarDriverBase abstract part

	public virtual void SetDriverConfig(CarDriverConfig cfg)
	{
		CurrentDriverConfig = cfg;
	}

	protected virtual void OnPlayedDead()
	{
	}

	public virtual void OnCleanDriver()
	{
	}

	public void UpdateCharMat(Material newMat)
	{
	}

	#endregion

	#region simple methods

	public bool IsDriver()
	{
		return true;
	}

	public bool IsHelmetOn()
	{
		return false;
	}

	public CarDriverConfig Class => CurrentDriverConfig;
	public float Health => Class.Health;
	/// <summary>
	/// For example, currentHealth 30 and fullHealth 120 give 0.25.
	/// </summary>
	public float CurrentHpPercent => Class.currentHealth / Class.fullHealth;

	public void TakeHit(float damage)
	{
		// Damage is subtracted without clamping, so currentHealth can drop below zero and
		// CurrentHpPercent can go negative.
		Class.currentHealth -= damage;
	}

	public void DropCar()
	{
		DropDriver(DriverDropType.Driver);
	}

	#endregion

	#region Animation callback

	public void OnDriverBaseBlowed()
	{
	}

	public void OnDriverHit(Vector3 pos,
		bool isHeadHit, float playerDamage, GunType gType)
	{
		var fx = _hitFxPool.Count > 0 ? _hitFxPool.Pop() : Instantiate(_hitFxLink);

		fx.StartParticle(pos);

		Hitted = true;
	}

	public void SetDriveType(AnimationType type)
	{
	}

	public virtual void StartBehaviour()
	{
	}

	public virtual void DropDriverBlow(Vector3 blowPosition, float force = 10.0f)
	{
		var driverTransform = _rootBody.transform;
		// The blow is aimed from a point one unit forward and one unit up from the root. With the
		// root at the origin facing +Z, and a blow at (2,1,1), the direction becomes (2,0,0),
		// which normalizes to (1,0,0). A force of 10 then gives an impulse of 10 along X.
		var driverForward = driverTransform.forward + driverTransform.up;
		var direction = (blowPosition - driverTransform.position - driverForward).normalized;
		_rootBody.AddForce(direction * force, ForceMode.Impulse);
	}

	public virtual void DropDriver(DriverDropType type)
	{
		// Both null checks let a driver that was never attached to a car be dropped without error.
		if (ConnectedToCar != null && ConnectedToCar.drivers != null)
			ConnectedToCar.drivers.Remove(this);

		// The animator is turned off so it stops driving the bones once the driver leaves the car.
		_driverAnimator.enabled = false;

		CurrentSocket = null;
	}

	#endregion
}
