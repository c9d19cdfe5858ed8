/*
 * Unity UI slot for one booster offer in the shop. The Inspector supplies roots for the offer, the
 * empty state, and the free and video take buttons. The offered config and amount are kept
 * private, and the static OnBoosterTaken event carries a booster type and an int count.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class BoosterShopSlot : BaseMonoBehaviour
{
	[SerializeField]
	private RectTransform slotRoot;

	[SerializeField]
	private RectTransform emptyRoot;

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
	private RectTransform freeTakeRoot;

	[SerializeField]
	private RectTransform freeTakeButtonRoot;

	[SerializeField]
	private VideoWait waitForVid;

	[SerializeField]
	private RectTransform videoTakeButtonRoot;

	private BoosterConfig currentBooster;

	private int boosterAmount;

	public static event Action<BoosterType, int> OnBoosterTaken;

	/// <summary>
	/// Both the getter and the setter are private, so only this class can reach the owning slot
	/// root.
	/// </summary>
	private BoosterShopSlotRoot slotRootLink { get; set; }

	private BoosterShopVariant CurrentVariant
	{
		get
		{
			return default(BoosterShopVariant);
		}
	}

	private void OnEnable()
	{
	}

	private void OnDisable()
	{
	}

	private void OnOnBoosterTaken(BoosterType type, int count)
	{
	}

	public void ShowRoot(bool show)
	{
	}

	public void SetBoosterData(BoosterConfig cfg, int count, BoosterShopSlotRoot link)
	{
	}

	public void FreeTake()
	{
	}

	public void VideoTake()
	{
	}
}
