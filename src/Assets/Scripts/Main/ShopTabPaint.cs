/*
 * Runs the paint tab: a list of color items that record the chosen color index when clicked. A
 * paint button and price appear when the chosen color differs from the current car's color.
 * OnPaintClick charges a price parsed from the chosen item's name, and SelectPair then applies the
 * color to the current garage car. The click closures, UpdateCost and SelectPair share the last
 * clicked item and the selected index.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopTabPaint : ShopTabBase
{
	private int PaintCost
	{
		get
		{
			return 1000;
		}
	}

	public override void OnSelectTab()
	{
		base.OnSelectTab();
		// The selected index is reloaded from the current car on every selection; items are built
		// only while the list is empty.
		this.currentSelectedColorIndex = GarageManager.instance.CurrentPlayerCar.CurrentColorIndexInResources;
		if (this._allItems.Count == 0)
		{
			this.GenerateItems();
		}
	}

	public override void OnUnSelectTab()
	{
		base.OnUnSelectTab();
		this.currentSelectedColorIndex = GarageManager.instance.CurrentPlayerCar.CurrentColorIndexInResources;
		if (this._allItems.Count == 0)
		{
			this.GenerateItems();
		}
	}

	public override void ShowFullPopup()
	{
		base.ShowFullPopup();
		// If nothing has been clicked yet, falls back to the item at the selected index, which
		// must lie within the list.
		if (this.lastClicked == null && this._allItems.Count > 0)
		{
			this.lastClicked = this._allItems[this.currentSelectedColorIndex];
		}
		if (this.lastClicked && !this.lastClicked.IsUnlock)
		{
			this.lastClicked.InitOnFirstRun();
		}
	}

	public override void HideFullPopup()
	{
		base.HideFullPopup();
	}

	private void GenerateItems()
	{
		this._allItems.Clear();
		this._allItems.AddRange(GarageManager.GetAllCarColorPageItems());
		for (int i = 0; i < this._allItems.Count; i++)
		{
			this._allItems[i].InitFromScratch(i);
			// Each closure captures its own copy of the index, so every item reports its own
			// position rather than the final loop value.
			int index = i;
			this._allItems[i].OnClick = delegate
			{
				this.lastClicked = this._allItems[index];
				this.currentSelectedColorIndex = index;
				this.UpdateCost();
			};
		}
	}

	private void SetDefaultSelected()
	{
		// Reads the stored color for each item by index, so PlayerCarsColor must be at least as
		// long as _allItems.
		List<int> playerCarsColor = PlayerData.GetData().PlayerCarsColor;
		for (int i = 0; i < this._allItems.Count; i++)
		{
			int selectedIndex = playerCarsColor[i];
			this._allItems[i].OnCarColorSelect(selectedIndex);
		}
	}

	private bool IsCurrentColor()
	{
		PlayerCarWithDecor currentCarObject = GarageManager.instance.CurrentCarObject;
		if (currentCarObject == null)
		{
			return false;
		}
		// GarageIndex is one-based, so garage car 1 maps to item 0. Having no current car counts
		// as not matching.
		int index = currentCarObject.GarageIndex - 1;
		return this._allItems[index].SelectedIndex == currentCarObject.CurrentColorIndex;
	}

	private void SelectPair()
	{
		if (this.lastClicked == null)
		{
			this.lastClicked = this._allItems[this.currentSelectedColorIndex];
		}
		PlayerCarWithDecor currentCarObject = GarageManager.instance.CurrentCarObject;
		int index = currentCarObject.GarageIndex - 1;
		// The color is applied only if it differs from the item's SelectedIndex. The same index is
		// then written to both of the car's color fields.
		if (this._allItems[index] != null && this._allItems[index].SelectedIndex != this.currentSelectedColorIndex)
		{
			this._allItems[index].OnCarColorSelect(this.currentSelectedColorIndex);
			currentCarObject.CurrentColorIndex = this.currentSelectedColorIndex;
			currentCarObject.CurrentColorIndexInResources = this.currentSelectedColorIndex;
		}
	}

	private void UpdateCost()
	{
		bool showPaintButton;
		if (this.lastClicked == null)
		{
			showPaintButton = false;
		}
		else
		{
			// The button and price show together only when the clicked item's SelectedIndex
			// differs from the chosen index and the car is not already in that color.
			showPaintButton = (this.lastClicked.SelectedIndex != this.currentSelectedColorIndex && !this.IsCurrentColor());
		}
		this.paintBtnRoot.gameObject.SetActive(showPaintButton);
		bool showCost;
		if (this.lastClicked == null)
		{
			showCost = false;
		}
		else
		{
			showCost = (this.lastClicked.SelectedIndex != this.currentSelectedColorIndex && !this.IsCurrentColor());
		}
		this.paintCost.gameObject.SetActive(showCost);
		if (this.lastClicked == null)
		{
			return;
		}
		if (this.IsCurrentColor())
		{
			return;
		}
		// Indices 0 and 1 are free. Other prices come from the second underscore-separated part of
		// the item's name with spaces removed, so "Paint_1 500" gives 1500. int.Parse throws if
		// that part is not a number.
		int cost = 0;
		if (this.currentSelectedColorIndex > 1)
		{
			cost = int.Parse(this._allItems[this.currentSelectedColorIndex].name.Split(new char[]
			{
				'_'
			})[1].Replace(" ", string.Empty));
		}
		this.paintCost.text = cost.ToString();
	}

	public void OnPaintClick()
	{
		int cost = 0;
		if (this.currentSelectedColorIndex > 1)
		{
			cost = int.Parse(this._allItems[this.currentSelectedColorIndex].name.Split(new char[]
			{
				'_'
			})[1].Replace(" ", string.Empty));
		}
		// On success: deducts coins, adds 2 to globalAmount, refreshes the money label, applies
		// the color and redraws the price. Otherwise it shows the skins offer if SkinsPopupCount
		// is above 0, or the coin shortage.
		if (PlayerData.GetData().GetCoins() >= cost)
		{
			PlayerData.GetData().MinusCoins(cost);
			VehicleDecorsData.globalAmount += 2;
			GarageManager.instance.PlayerMenuMoney.MoneyText.text = NumberBeautifier.Beautify(PlayerData.GetData().GetCoins(), " ");
			this.SelectPair();
			this.UpdateCost();
			return;
		}
		if (PlayerData.GetData().GetStartVariables().StartVariables.SkinsPopupCount > 0)
		{
			this.ShowSkinsOffer();
			return;
		}
		this.ShowCoinsShortage();
	}

	private void ShowSkinsOffer()
	{
	}

	private void ShowCoinsShortage()
	{
	}

	[SerializeField]
	private List<CarColorItem> _allItems;

	[Space(24f)]
	[SerializeField]
	private RectTransform paintBtnRoot;

	[SerializeField]
	private Text paintCost;

	private CarColorItem lastClicked;

	private int currentSelectedColorIndex;
}
