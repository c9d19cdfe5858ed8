/// <summary>
/// Base for objects that react to shots, where subclasses override HP setup, hit handling and
/// cleanup. StartHit invokes OnCollisionEnterAction with this position only while CanHit holds,
/// then clears it.
/// </summary>
public class ShootListener : BaseMonoBehaviour
{
	public float CurrentHp { get; protected set; }

	public bool CanHit { get; set; }

	public System.Action<UnityEngine.Vector3> OnCollisionEnterAction { get; set; }

	public virtual float HitMPPart
	{
		get
		{
			return 80f;
		}
	}

	public float HitMPChar
	{
		get
		{
			return 50f;
		}
	}

	public float HitMPCharHead
	{
		get
		{
			return 150f;
		}
	}

	protected virtual void Start()
	{
	}

	public virtual void SetListenerHP(float partHp)
	{
	}

	public virtual void OnShotHitted(float damage)
	{
	}

	public virtual void CleanListener()
	{
	}

	public void StartHit()
	{
		if (!CanHit) return;
		OnCollisionEnterAction(transform.position);
		CanHit = false;
	}
}
