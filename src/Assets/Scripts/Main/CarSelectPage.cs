/*
 * Car page whose unlock state counts the cars added to it. CurrentIndex starts at zero and each
 * PlusCar adds one, so the page counts as unlocked after the first call. Id and PageId_ZeroBased
 * return the same serialized id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CarSelectPage : BaseMonoBehaviour
{
	[SerializeField]
	private int id;

	[SerializeField]
	private int unlockCost;

	[SerializeField]
	private Transform itemsContent;

	// Бонус здоровья по числу машин страницы
	[SerializeField]
	private List<int> itemsHealthBonuses;

	public event Action<int, int> OnUnlockCar;

	public int Id
	{
		get { return id; }
	}

	public int PageId_ZeroBased
	{
		get { return id; }
	}

	public int UnlockCost
	{
		get { return unlockCost; }
	}

	public Transform ItemsContent
	{
		get { return itemsContent; }
	}

	public List<int> ItemsHealthBonuses
	{
		get { return itemsHealthBonuses; }
	}

	public int CurrentIndex { get; private set; }

	public bool IsUnlock
	{
		get { return CurrentIndex > 0; }
	}

	public void PlusCar()
	{
		CurrentIndex++;
	}
}
