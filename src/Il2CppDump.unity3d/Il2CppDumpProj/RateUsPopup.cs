/*
 * Rating popup with inspector-set star buttons tinted by selected and notSelected colors, a
 * tracked currentStar, and two RectTransform roots for the "not now" and "rate" button groups.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RateUsPopup : GUIPopup
{
	protected override void OnEnable()
	{
	}

	protected override void OnDisable()
	{
	}

	public override void Show(PopupArgs args, bool immediately = false, Action action = null)
	{
	}

	private void ButtonClickedIndex(int index)
	{
	}

	public void RateClicked()
	{
	}

	public void CloseClicked()
	{
	}

	public RateUsPopup()
	{
	}

	[SerializeField]
	private Color selected;

	[SerializeField]
	private Color notSelected;

	[SerializeField]
	private List<StarsAndButtons> _buttons;

	[SerializeField]
	private RectTransform notNowRoot;

	[SerializeField]
	private RectTransform lateAndRateRoot;

	/// <summary>
	/// Star index last chosen through ButtonClickedIndex.
	/// </summary>
	private int currentStar;
}
