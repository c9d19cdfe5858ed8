/*
 * Player car component holding inspector-set decor setups, a cached CarViewPlayer and the current
 * PlayerCarType; it has handlers for color updates (car type plus color index) and decor part
 * changes (car type, decor slot, replacement mesh), plus defaults and shop UI refresh.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerCarConfig : BaseMonoBehaviour
{
	private CarViewPlayer CachedView
	{
		get
		{
			return null;
		}
	}

	public PlayerCarType CurrentType
	{
		get
		{
			return default(PlayerCarType);
		}
		private set
		{
		}
	}

	private void OnEnable()
	{
	}

	private void OnDisable()
	{
	}

	private void OnCarColorUpdated(PlayerCarType carType, int index)
	{
	}

	public void UpdateColorShopUI()
	{
	}

	/// <summary>
	/// Receives the car type, the decor slot and the mesh meant for that slot.
	/// </summary>
	private void OnChangeDecorPart(PlayerCarType carType, CarDecorType carDecorType, Mesh partMesh)
	{
	}

	private void UpdateDecor()
	{
	}

	private void SetDefaults()
	{
	}

	public PlayerCarConfig()
	{
	}

	[SerializeField]
	private List<CarDecorSetup> _decorSetup;

	private CarViewPlayer cachedView;

	private PlayerCarType currentType;
}
