/*
 * Shop item for one car slot whose lock overlay follows its state. SetState hides the overlay only
 * for the Unlock state, and in that case then raises OnGetNewItem. The item starts in
 * CarState.Full. It reports its own destruction through OnDestroyCalled, which
 * ScrollSnapRect.OnItemDestroyed can use to drop it from its list.
 */
using System;
using UnityEngine;

public class CarSelectItem : ShopItemBase
{
	[SerializeField]
	private int slotId;

	[SerializeField]
	private int carSlotOrder;

	[SerializeField]
	private int unlockCost;

	[SerializeField]
	private int requiredIndex;

	[SerializeField]
	private RectTransform lockRoot;

	private CarState state = CarState.Full;

	public event Action OnGetNewItem;

	public event Action<CarSelectItem> OnDestroyCalled;

	public int SlotId
	{
		get { return slotId; }
	}

	public int CarSlotOrder
	{
		get { return carSlotOrder; }
	}

	public int PageCarOrder { get; set; }

	public int UnlockCost
	{
		get { return unlockCost; }
	}

	public int UnlockCostAfterMinus
	{
		get { return unlockCost; }
	}

	public int GetRequiredIndex
	{
		get { return requiredIndex; }
	}

	public bool IsUnlock
	{
		get { return state == CarState.Unlock; }
	}

	/// <summary>
	/// Shows the lock overlay whatever the current state is.
	/// </summary>
	public void InitOnFirstRun()
	{
		lockRoot.gameObject.SetActive(true);
	}

	public void SetState(CarState newState)
	{
		state = newState;
		lockRoot.gameObject.SetActive(!IsUnlock);
		if (IsUnlock)
			OnGetNewItem?.Invoke();
	}

	public void OnCarDeSelect()
	{
		SelectItem(false);
	}

	private void OnDestroy()
	{
		OnDestroyCalled?.Invoke(this);
	}
}
