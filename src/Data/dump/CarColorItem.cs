/*
 * Draws one colour swatch in the car colour shop and shows whether it is the chosen colour.
 * SetDefaults caches the swatch's index and colour config and tints the image. OnCarColorSelect
 * then compares the chosen index with this swatch's index and either highlights the swatch or
 * shows its price with a repeating pulse.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class CarColorItem : ShopItemBase
{
    private readonly Color selectBack = new Color(1f, 0.9372549f, 0.2196078f, 1f);

	private readonly Color notSelectBack = new Color(0.2392157f, 0.6352941f, 0.3686275f, 1f);

	public Action OnClick { get; set; }

	[SerializeField]
	private Image backImage;

	[SerializeField]
	private Image mainImage;

	[SerializeField]
	private RectTransform costRoot;

	[SerializeField]
	private Text costText;

	private CarColor currentCfg;

	private int CurrentIndex;

	public int SelectedIndex { get; private set; }

	/// <summary>
	/// True only when the last selected index equals this swatch's own index. It means "selected",
	/// not "purchased".
	/// </summary>
	public bool IsUnlock
	{
		get { return SelectedIndex == CurrentIndex; }
	}

	public void InitFromScratch(int index)
	{
		// Marks the swatch as current when its index matches the player car's colour index.
		SetDefaults(index, GarageManager.instance.CarColors[index], index == GarageManager.instance.CurrentPlayerCar.CurrentColorIndexInResources);
	}

	public void InitOnFirstRun()
	{
		SelectItem(false);
	}

	public void OnCarColorSelect(int index)
	{
		SelectedIndex = index;
		SelectItem(IsUnlock);
	}

	public void SetDefaults(int index, CarColor cfg, bool isCurrent)
	{
		CurrentIndex = index;
		currentCfg = cfg;
		mainImage.color = cfg.mainColor;
		// A swatch that is not current keeps whatever background and cost visibility the prefab
		// already has.
		if (isCurrent)
		{
			backImage.color = selectBack;
			costRoot.gameObject.SetActive(value: false);
		}
	}

	public override void SelectItem(bool select)
	{
		if (select)
		{
			backImage.DOColor (selectBack, 0.2f);
			costRoot.gameObject.SetActive(false);
		}
		else
		{
			backImage.DOColor (notSelectBack, 0.2f);
			costRoot.gameObject.SetActive (true);
			// A negative cost is shown as "free"; zero and above are shown as the number.
			costText.text = (currentCfg.cost >= 0) ? currentCfg.cost.ToString() : "free";
			costRoot.DOPause();
			// Grows the cost label to 1.1 and back, 0.2s each way, repeating forever after a 1s
			// delay.
			DOTween.Sequence().Append(costRoot.DOScale(1.1f, 0.2f)).Append(costRoot.DOScale(1f, 0.2f)).SetLoops(-1).SetDelay(1f);
		}
	}

	public void BounceCost()
	{
		// Jolts the cost text by up to (15, 25) pixels for 0.35s with 30 vibrations.
		costText.rectTransform.DOPunchAnchorPos (new Vector3(15f, 25f), 0.35f, 30);
	}

	public void OnItemClicked()
	{
		OnClick();
	}
}
