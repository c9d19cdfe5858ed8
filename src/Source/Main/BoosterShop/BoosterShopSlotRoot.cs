/*
 * Groups an Inspector-assigned list of booster shop slots with a continue panel and a flag
 * recording whether that panel is displayed.
 */
using System.Collections.Generic;
using UnityEngine;

public class BoosterShopSlotRoot : BaseMonoBehaviour
{
	[SerializeField]
	private List<BoosterShopSlot> _boosterShopSlots;

	[SerializeField]
	private RectTransform continueRoot;

	private bool boosterContinueDisplayed;

	public void ShowContinue()
	{
	}

	public void HideContinue()
	{
	}

	public void SetSlotsData()
	{
	}
}
