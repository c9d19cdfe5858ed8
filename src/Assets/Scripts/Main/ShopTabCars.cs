/*
 * Runs the car shop tab: a horizontally snapping set of car pages, each holding car slot items. On
 * the first tab selection, GenerateItems moves the garage's car items under their pages by slot,
 * marks owned cars unlocked and routes page unlock requests to UnlockNewCar. Every page change
 * goes through OnPageChanged, which shows either the page's action buttons or its unlock price and
 * hints, then recomputes the health bonus label. OnUnlockRandomCarClick deducts the page's price
 * and calls UnlockNewCar, which updates the player's free car list and redraws the current page.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ShopTabCars : ShopTabBase
{
	private bool IsUpgradesOn
	{
		get
		{
			return true;
		}
	}

	/// <summary>
	/// Built on first read and then cached; a page's position in this list is the index
	/// GetCarPageType looks up.
	/// </summary>
	private List<CarPageType> PageTypes
	{
		get
		{
			if (this.pageTypes == null)
			{
				this.pageTypes = new List<CarPageType>
				{
					CarPageType.WorkShop,
					CarPageType.Simple,
					CarPageType.Lamps,
					CarPageType.Grille,
					CarPageType.Roof,
					CarPageType.Special
				};
			}
			return this.pageTypes;
		}
	}

	/// <summary>
	/// Built on first read and matched to PageTypes by index, so index 0 (WorkShop) costs 5000 and
	/// index 1 (Simple) costs 0.
	/// </summary>
	private List<int> PageCosts
	{
		get
		{
			if (this.pageCosts == null)
			{
				this.pageCosts = new List<int>
				{
					5000,
					0,
					2000,
					2000,
					5000,
					10000
				};
			}
			return this.pageCosts;
		}
	}

	/// <summary>
	/// The inspector-assigned pages are copied into the scroll snap before the handler is
	/// subscribed, so page indices used by OnPageChanged are valid. OnPageChanged is then called
	/// directly so the labels reflect currentPage on every enable.
	/// </summary>
	protected override void OnEnable()
	{
		base.OnEnable();
		this._scrollSnap.PageItems.Clear();
		this._scrollSnap.PageItems.AddRange(this._pageItems);
		this._scrollSnap.OnPageChanged += this.OnPageChanged;
		this._scrollSnap.ValueChanged(null);
		this.InitSnapRect();
		this._scrollSnap.SetPage(this.currentPage);
		this.OnPageChanged(this.currentPage);
	}

	protected override void OnDisable()
	{
		// Unsubscribing here keeps a later OnEnable from leaving two handlers attached.
		this._scrollSnap.OnPageChanged -= this.OnPageChanged;
		this._scrollSnap.enabled = false;
		this._scrollSnap.PageItems.Clear();
		base.OnDisable();
	}

	public override void OnSelectTab()
	{
		base.OnSelectTab();
		// An empty page list or no handler means OnEnable has not filled the snap yet, so enabling
		// the component runs it. Otherwise the handler is invoked to redraw the current page.
		if (this._scrollSnap.PageItems.Count == 0 || this._scrollSnap.OnPageChanged == null)
		{
			base.enabled = true;
		}
		else
		{
			this._scrollSnap.OnPageChanged(this.currentPage);
		}
		// Items are generated only on the first selection; later selections reuse them.
		if (this._allItems.Count == 0)
		{
			this.GenerateItems();
		}
		for (int i = 0; i < this._allItems.Count; i++)
		{
			if (!this._allItems[i].IsUnlock)
			{
				this._allItems[i].InitOnFirstRun();
			}
		}
	}

	/// <summary>
	/// Shows the largest bonus among unlocked items, not a sum. Each item reads its slot's page
	/// bonus at that page's CurrentIndex. For example, bonuses of 10 and 25 show "25%", and if none
	/// is above 0 the health panel is hidden.
	/// </summary>
	private void RecalculateHp()
	{
		float maxHealthBonus = 0f;
		for (int i = 0; i < this._allItems.Count; i++)
		{
			int slotId = this._allItems[i].SlotId;
			if (this._scrollSnap.Items[i].IsUnlock)
			{
				if (this._scrollSnap.PageItems[slotId].ItemsHealthBonuses[this._scrollSnap.PageItems[slotId].CurrentIndex] > maxHealthBonus)
				{
					maxHealthBonus = this._scrollSnap.PageItems[slotId].ItemsHealthBonuses[this._scrollSnap.PageItems[slotId].CurrentIndex];
				}
			}
		}
		this.healthRoot.gameObject.SetActive(maxHealthBonus > 0f);
		this.totalHealthUp.text = string.Format("{0}%", maxHealthBonus);
	}

	private CarPageType GetCarPageType(int index)
	{
		// Indices past the list fall back to Simple, for example index 6 when there are six
		// entries.
		if (index >= this.PageTypes.Count)
		{
			return CarPageType.Simple;
		}
		return this.PageTypes[index];
	}

	private int GetCarPageCost(int index)
	{
		// Indices past the list cost 0.
		if (index >= this.PageCosts.Count)
		{
			return 0;
		}
		return this.PageCosts[index];
	}

	private void RefreshContentSize()
	{
		// Raises the right padding by one and restores it, so the value is unchanged afterwards.
		this._contentLayoutGroup.padding.right = this._contentLayoutGroup.padding.right + 1;
		this._contentLayoutGroup.padding.right = this._contentLayoutGroup.padding.right - 1;
	}

	private void OnPageChanged(int page)
	{
		this.pageName.text = GameData.GetString(this._scrollSnap.PageItems[page].PageId_ZeroBased);
		this.currentPage = page;
		// All three panels are hidden first. Exactly one of the buttons or the unlock group is
		// then shown, depending on whether the page is unlocked.
		this.buttonsRoot.gameObject.SetActive(false);
		this.unlockBtnRoot.gameObject.SetActive(false);
		this.hintsRoot.gameObject.SetActive(false);
		if (this._scrollSnap.PageItems[page].IsUnlock)
		{
			this.buttonsRoot.gameObject.SetActive(true);
		}
		else
		{
			this.unlockBtnRoot.gameObject.SetActive(true);
			this.carCostText.text = this._scrollSnap.PageItems[page].UnlockCost.ToString();
			this.hintsRoot.gameObject.SetActive(true);
			bool hintAdded = false;
			this.pageHintText.text = string.Empty;
			// ItemsForUnlock holds the items assigned in the last pass of GenerateItems. Each
			// item's RecalculateHp handler is removed first, so repeated page changes don't stack
			// subscriptions. An item whose SlotId equals the page Id adds one hint line naming the
			// page at its GetRequiredIndex.
			for (int i = 0; i < this._scrollSnap.ItemsForUnlock.Length; i++)
			{
				this._scrollSnap.ItemsForUnlock[i].OnGetNewItem -= this.RecalculateHp;
				if (this._scrollSnap.ItemsForUnlock[i].SlotId == this._scrollSnap.PageItems[page].Id)
				{
					this.pageHintText.text += GameData.GetString(this._scrollSnap.PageItems[this._scrollSnap.ItemsForUnlock[i].GetRequiredIndex].PageId_ZeroBased) + "\n";
					hintAdded = true;
				}
			}
			// The handlers are re-added only when no hint was written, so RecalculateHp then runs
			// whenever one of these items is obtained.
			if (!hintAdded)
			{
				for (int j = 0; j < this._scrollSnap.ItemsForUnlock.Length; j++)
				{
					this._scrollSnap.ItemsForUnlock[j].OnGetNewItem += this.RecalculateHp;
				}
			}
		}
		for (int k = 0; k < this._allItems.Count; k++)
		{
			if (!this._allItems[k].IsUnlock)
			{
				this._allItems[k].InitOnFirstRun();
			}
		}
		this.RecalculateHp();
	}

	private void InitSnapRect()
	{
		this._scrollSnap.SetupValues();
	}

	public override void ShowFullPopup()
	{
		if (this._allItems.Count > 0)
		{
			for (int i = 0; i < this._allItems.Count; i++)
			{
				if (!this._allItems[i].IsUnlock)
				{
					this._allItems[i].InitOnFirstRun();
				}
			}
		}
		base.ShowFullPopup();
	}

	public override void HideFullPopup()
	{
		base.HideFullPopup();
	}

	/// <summary>
	/// Removes the value Id + 1 from FreeCars; for example, page Id 2 removes 3. List.Remove drops
	/// only the first match and does nothing if the value is absent. The list is written back
	/// before the garage event fires, and then the page is redrawn.
	/// </summary>
	private void UnlockNewCar(int cost, int pageIndex)
	{
		RoomUpDown.check = true;
		List<int> freeCars = PlayerData.GetData().FreeCars;
		freeCars.Remove(this._scrollSnap.PageItems[pageIndex].Id + 1);
		PlayerData.GetData().FreeCars = freeCars;
		GarageManager.instance.RandomCarEvent(null);
		this.OnPageChanged(this.currentPage);
	}

	private void GenerateItems()
	{
		this.RefreshContentSize();
		// The snap's destroy handler is attached before each old item is destroyed. The item is
		// removed from the list at once, because Destroy takes effect later in the frame.
		while (this._scrollSnap.Items.Count > 0)
		{
			this._scrollSnap.Items[0].OnDestroyCalled += this._scrollSnap.OnItemDestroyed;
			Object.Destroy(this._scrollSnap.Items[0].gameObject);
			this._scrollSnap.Items.RemoveAt(0);
		}
		List<CarSelectItem> allCarSelectItems = GarageManager.GetAllCarSelectItems();
		// For each page index i, picks the garage items whose SlotId equals i, sorted by
		// CarSlotOrder. They are numbered from 1 in PageCarOrder and parented under that page's
		// content. ItemsForUnlock is reassigned for every page, so afterwards it holds the last
		// page's items.
		for (int i = 0; i < this._scrollSnap.PageItems.Count; i++)
		{
			this._scrollSnap.ItemsForUnlock = Enumerable.ToArray<CarSelectItem>(Enumerable.OrderBy<CarSelectItem, int>(Enumerable.Where<CarSelectItem>(allCarSelectItems, (CarSelectItem item) => item.SlotId == i), delegate(CarSelectItem item)
			{
				return item.CarSlotOrder;
			}));
			for (int j = 0; j < this._scrollSnap.ItemsForUnlock.Length; j++)
			{
				this._scrollSnap.ItemsForUnlock[j].PageCarOrder = j + 1;
				this._scrollSnap.ItemsForUnlock[j].transform.SetParent(this._scrollSnap.PageItems[i].ItemsContent);
				this._scrollSnap.ItemsForUnlock[j].transform.localScale = Vector3.one;
				this._scrollSnap.Items.Add(this._scrollSnap.ItemsForUnlock[j]);
			}
		}
		// Requires that at least one item was generated.
		this._scrollSnap.Items[0].OnCarDeSelect();
		for (int k = 0; k < this._scrollSnap.Items.Count; k++)
		{
			if (k <= this._allItems.Count - 1)
			{
				Object.Destroy(this._allItems[k].gameObject);
			}
		}
		this._allItems.Clear();
		for (int l = 0; l < this._scrollSnap.Items.Count; l++)
		{
			if (this._scrollSnap.Items[l] != null)
			{
				this._allItems.Add(this._scrollSnap.Items[l]);
			}
		}
		// _allItems becomes a copy of Items in the same order, so index m refers to the same item
		// in both lists in the loop below.
		this._allItems = Enumerable.ToList<CarSelectItem>(this._scrollSnap.Items);
		this.pageName.text = GameData.GetString(this._scrollSnap.PageItems[0].PageId_ZeroBased);
		// An item counts as owned when a player car in garage split 0 has PowerupIndex equal to
		// the item's SlotId minus 2 and GarageAssemblyOrder equal to its PageCarOrder. For
		// example, SlotId 3 with order 2 matches PowerupIndex 1 with order 2. Each match unlocks
		// the item and adds a car to its page through PlusCar.
		int garageSplit = 0;
		for (int m = 0; m < this._allItems.Count; m++)
		{
			CarSelectItem slotItem = this._allItems[m];
			if (Enumerable.Any<PlayerCarWithDecor>(Enumerable.Where<PlayerCarWithDecor>(GarageManager.instance.GaragePackData.PlayerCars, (PlayerCarWithDecor x) => x.GarageSplit == garageSplit && x.PowerupIndex == slotItem.SlotId - 2 && x.GarageAssemblyOrder == slotItem.PageCarOrder)))
			{
				this._scrollSnap.Items[m].SetState(CarState.Unlock);
				this._scrollSnap.PageItems[this._scrollSnap.Items[m].SlotId].PlusCar();
			}
		}
		for (int m = 0; m < this._scrollSnap.PageItems.Count; m++)
		{
			CarSelectPage carSelectPage = this._scrollSnap.PageItems[m];
			carSelectPage.OnUnlockCar += this.UnlockNewCar;
		}
		this.healthRoot.gameObject.SetActive(false);
		// Removing the handler before adding it leaves only one OnPageChanged subscription, even
		// if OnEnable already added one.
		this._scrollSnap.OnPageChanged -= this.OnPageChanged;
		this._scrollSnap.OnPageChanged += this.OnPageChanged;
		this._scrollSnap.ValueChanged(null);
		this._scrollSnap.SinglePage = true;
		this.InitSnapRect();
		this.RefreshContentSize();
	}

	public void OnUnlockRandomCarClick()
	{
		// With fewer coins than the current page's UnlockCost, nothing happens.
		if (PlayerData.GetData().GetCoins() >= this._scrollSnap.PageItems[this.currentPage].UnlockCost)
		{
			PlayerData.GetData().MinusCoins(this._scrollSnap.PageItems[this.currentPage].UnlockCost);
			this.UnlockNewCar(this._scrollSnap.PageItems[this.currentPage].UnlockCost, this.currentPage);
		}
	}

	public void OnAddCoinsClick()
	{
		EasySingletoneInstance<HowToPlay>.intance.AllCustomizatinClickedParameter();
	}

	[SerializeField]
	protected ScrollSnapRect _scrollSnap;

	[SerializeField]
	protected HorizontalLayoutGroup _contentLayoutGroup;

	[SerializeField]
	private Text pageName;

	[Space(24f)]
	[SerializeField]
	private List<CarSelectPage> _pageItems;

	[Space(24f)]
	[SerializeField]
	private RectTransform healthRoot;

	[SerializeField]
	private Text totalHealthUp;

	[Space(24f)]
	[SerializeField]
	private RectTransform buttonsRoot;

	[SerializeField]
	private RectTransform unlockBtnRoot;

	[SerializeField]
	private RectTransform hintsRoot;

	[SerializeField]
	private Text pageHintText;

	[SerializeField]
	private Text addCoinsText;

	[SerializeField]
	private Text carCostText;

	private List<CarSelectItem> _allItems = new List<CarSelectItem>();

	private CarSelectItem lastClicked;

	private int currentPage;

	private List<CarPageType> pageTypes;

	private List<int> pageCosts;
}
