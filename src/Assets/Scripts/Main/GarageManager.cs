/*
 * Holds the garage's money text, owned cars, colors and shop items. The component publishes itself
 * through a static instance set in Awake. RandomCarEvent picks a random car type other than None
 * and gives it the next garage index. It then appends the car to the pack and makes it current
 * before calling back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class GarageManager : BaseMonoBehaviour
{
	[Serializable]
	public class MenuMoney
	{
		public Text MoneyText;
	}

	[Serializable]
	public class PackData
	{
		public List<PlayerCarWithDecor> PlayerCars = new List<PlayerCarWithDecor>();
	}

	public static GarageManager instance { get; private set; }

	[SerializeField]
	private MenuMoney playerMenuMoney;

	[SerializeField]
	private PackData garagePackData;

	[Space]
	[SerializeField]
	private List<CarColor> carColors;

	[SerializeField]
	private List<CarColorItem> carColorItems;

	[SerializeField]
	private List<CarSelectItem> carSelectItems;

	public MenuMoney PlayerMenuMoney
	{
		get { return playerMenuMoney; }
	}

	public PackData GaragePackData
	{
		get { return garagePackData; }
	}

	public List<CarColor> CarColors
	{
		get { return carColors; }
	}

	public PlayerCarWithDecor CurrentCarObject { get; set; }

	public PlayerCarWithDecor CurrentPlayerCar
	{
		get { return CurrentCarObject; }
	}

	private void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// The static accessors read through instance, so they need Awake to have run first.
	/// </summary>
	public static List<CarColorItem> GetAllCarColorPageItems()
	{
		return instance.carColorItems;
	}

	public static List<CarSelectItem> GetAllCarSelectItems()
	{
		return instance.carSelectItems;
	}

	// Случайная машина в гараж
	public void RandomCarEvent(Action onComplete)
	{
		// Enum.GetValues lists every PlayerCarType; None is filtered out so the exclusive upper
		// bound of Random.Range picks evenly among the rest.
		var types = Array.FindAll((PlayerCarType[])Enum.GetValues(typeof(PlayerCarType)), t => t != PlayerCarType.None);
		// GarageIndex is one-based: with two cars already owned, the new one gets 3.
		var car = new PlayerCarWithDecor { type = types[Random.Range(0, types.Length)], GarageIndex = garagePackData.PlayerCars.Count + 1 };
		garagePackData.PlayerCars.Add(car);
		CurrentCarObject = car;
		onComplete?.Invoke();
	}
}
