/*
 * Shot listener for car parts, with an inspector flag for whether the part can drop, a part type,
 * a hit cooldown pair (max and current), an Outline reference with display flag, and a hit state
 * behind the Hitted property.
 */
using UnityEngine;

public class ShootCarPartListener : ShootListener
{
	public bool CanBeDroped
	{
		get
		{
			return default(bool);
		}
	}

	/// <summary>
	/// Auto-property separate from the serialized canBeDroped flag, so marking a part dropped
	/// leaves that setting intact.
	/// </summary>
	public bool IsPartDroped { get; set; }

	private bool Hitted
	{
		get
		{
			return default(bool);
		}
		set
		{
		}
	}

	protected override void Start()
	{
	}

	private void Update()
	{
	}

	public void CheckMissionHitPart()
	{
	}

	public override void SetListenerHP(float partHp)
	{
	}

	public override void CleanListener()
	{
	}

	public override void OnShotHitted(float damage)
	{
	}

	public ShootCarPartListener()
	{
	}

	[SerializeField]
	private bool canBeDroped;

	[SerializeField]
	private ShootPartType _partType;

	private float HitMaxCd;

	private float HitCurrentCd;

	private Outline _outline;

	private bool displayOutline;

	private bool hitted;
}
