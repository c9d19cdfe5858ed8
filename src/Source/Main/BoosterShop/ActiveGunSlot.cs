/*
 * Unity UI slot for an active gun. Its RectTransform, Image and Text references are assigned in
 * the Inspector. The static OnGunSelected event carries a booster type, a gun type and an int. Any
 * caller can read the slot's config, amount and socket-empty properties, but only this class can
 * set them.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ActiveGunSlot : BaseMonoBehaviour
{
	[SerializeField]
	private RectTransform slotRoot;

	[SerializeField]
	private RectTransform emptyRoot;

	[Space]
	[SerializeField]
	private RectTransform imageRootSlot;

	[SerializeField]
	private RectTransform imageRootEmptySlot;

	[Space]
	[SerializeField]
	private Image boosterImage;

	[SerializeField]
	private Image backImage;

	[SerializeField]
	private Text boosterName;

	[SerializeField]
	private Text boosterValue;

	[Space]
	[SerializeField]
	private Image cooldownProgress;

	[SerializeField]
	private Image selection;

	/// <summary>
	/// Static, so listeners subscribe once on the class and receive selections raised by any slot
	/// instance.
	/// </summary>
	public static event Action<BoosterType, GunType, int> OnGunSelected;

	public BoosterConfig currentBoosterConfig { get; private set; }

	public GunConfig currentGunConfig { get; private set; }

	public int boosterAmount { get; private set; }

	public bool IsSocketEmpty { get; private set; }

	private void OnEnable()
	{
	}

	private void OnDisable()
	{
	}

	private void OnCooldownProgress(GunType type, bool complete, float progress)
	{
	}

	private void OnShotFired(int clipSize, int clipLeft, GunType type)
	{
	}

	public void ShowRoot(bool show)
	{
	}

	public void CleanSocket()
	{
	}

	public bool CheckSelection(GunType type)
	{
		return default(bool);
	}

	public void SetGunData(BoosterConfig cfg, GunConfig gunCfg, int count)
	{
	}

	public void OnSlotSelect()
	{
	}
}
