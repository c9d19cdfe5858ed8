/*
 * A shop list entry for a car decor piece. SetDefaults records the decor type, mesh and unlocked
 * flag and shows the mesh through the MeshFilter, so call it before reading currentType or
 * currentMesh. SelectItem tweens the two selector images between the selected and unselected
 * colour pairs. A button click reaches OnItemClicked, which passes it to whoever set OnClick.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class CarDecorItem : ShopItemBase
{
    private readonly Color notSelectBack = new Color(0.2392157f, 0.6352941f, 0.3686275f, 1f);

	private readonly Color notSelectUp = new Color(0.8980392f, 0.5294118f, 0.3176471f, 1f);

	/// <summary>
	/// selectBack and selectUp hold the same value, so a selected item shows both selector images
	/// in one colour.
	/// </summary>
	private readonly Color selectBack = new Color(1f, 0.9372549f, 0.2196078f, 1f);

	private readonly Color selectUp = new Color(1f, 0.9372549f, 0.2196078f, 1f);

	private readonly Color notOpenedColor = new Color(0.5803922f, 0.5803922f, 0.5803922f, 1f);

	[SerializeField]
	private Image selectorBack;

	[SerializeField]
	private Image selectorUp;

	[SerializeField]
	private Image iconImage;

	[SerializeField]
	private MeshFilter _filter;

	[SerializeField]
	private RectTransform notice;

	[Space]
	[SerializeField]
	private RectTransform healthRoot;

	[SerializeField]
	private Text currentUpgrade;

	public Action OnClick { get; set; }

	public CarDecorType currentType { get; private set; }

	public Mesh currentMesh { get; private set; }

	public bool IsUnlocked { get; set; }

	public bool IsNew { get; set; }

	private bool IsUpgradesOn
	{
		get
		{
			// This always reports false.
			return false;
		}
	}

	public void SetDefaults(CarDecorType decorType, Mesh decorMesh, bool unlocked)
	{
		currentType = decorType;
		currentMesh = decorMesh;
		_filter.mesh = decorMesh;
		IsUnlocked = unlocked;
	}

	public override void SelectItem(bool select)
	{
		if (select)
		{
			// Join starts the back tween together with the up tween, so both colours change in
			// parallel over 0.2 seconds.
			DOTween.Sequence().Append(selectorUp.DOColor(selectUp, 0.2f)).Join(selectorBack.DOColor(selectBack, 0.2f));
		}
		else
		{
			DOTween.Sequence().Append(selectorUp.DOColor(notSelectUp, 0.2f)).Join(selectorBack.DOColor(notSelectBack, 0.2f));
		}
	}

	public override void OnRemove()
	{
	}

	public void OnItemClicked()
	{
		// OnClick is invoked without a null check, so it must be assigned before the first click.
		OnClick();
	}
}
