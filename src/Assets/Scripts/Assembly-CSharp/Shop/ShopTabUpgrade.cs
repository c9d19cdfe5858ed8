/*
 * Shop tab with an inspector-set list of upgrade pages and a private current-page property;
 * SelectTab and every override have empty bodies, so calling them does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopTabUpgrade : ShopTabBase
{
	[SerializeField]
	private List<UpgradePageConfig> pages;

	private UpgradePageConfig CurrentSelectedTab { get; set; }

	protected override void OnEnable()
	{
	}

	protected override void OnDisable()
	{
	}

	private void SelectTab(CarDecorType tabType)
	{
	}

	public override void OnUnSelectTab()
	{
	}

	public override void OnSelectTab()
	{
	}

	public override void ShowFullPopup()
	{
	}

	public override void HideFullPopup()
	{
	}
}
