/*
 * Tracks the current page of a set of car pages. SetPage stores the page and shows only that page
 * when SinglePage is set, otherwise every page. ValueChanged reports the stored page to
 * OnPageChanged whatever position it is given. Items that report their destruction are removed
 * from Items.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ScrollSnapRect : MonoBehaviour
{
	public Action<int> OnPageChanged;

	private int currentPage;

	public List<CarSelectItem> Items { get; } = new List<CarSelectItem>();

	public CarSelectItem[] ItemsForUnlock { get; set; } = new CarSelectItem[0];

	public List<CarSelectPage> PageItems { get; } = new List<CarSelectPage>();

	// Видна только текущая страница
	public bool SinglePage { get; set; }

	public void SetupValues()
	{
		enabled = true;
		SetPage(currentPage);
	}

	public void SetPage(int page)
	{
		currentPage = page;
		for (int i = 0; i < PageItems.Count; i++)
			PageItems[i].gameObject.SetActive(!SinglePage || i == page);
	}

	public void ValueChanged(Vector2? position)
	{
		OnPageChanged?.Invoke(currentPage);
	}

	public void OnItemDestroyed(CarSelectItem item)
	{
		Items.Remove(item);
	}
}
