/*
 * Holds Inspector-set lists of decor shop slots and decor upgrade slots, plus roots for the
 * continue, new-decor and upgrade areas and a layout element. Other code calls SetSlotsData,
 * CheckDecorLose and HideContinue.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DecorShopSlotRoot : BaseMonoBehaviour
{
	[SerializeField]
	private List<DecorShopSlot> _decorShopSlots;

	[SerializeField]
	private List<DecorShopUpgradeSlot> _decorUpgrades;

	[SerializeField]
	[Space]
	private RectTransform continueRoot;

	[SerializeField]
	[Space]
	private RectTransform newDecorRoot;

	[SerializeField]
	private RectTransform decorUpgradeRoot;

	[SerializeField]
	private LayoutElement rootLayout;

	/// <summary>
	/// Always returns false.
	/// </summary>
	private bool IsUpgradesOn
	{
		get
		{
			return false;
		}
	}

	private void ShowContinue()
	{
	}

	public void HideContinue()
	{
	}

	public void SetSlotsData()
	{
	}

	public void CheckDecorLose()
	{
		
	}

	private void SetUpgradeDecor()
	{
	}

	private void SetNewDecor()
	{
		
	}
}
