/*
 * Shows one reward slot on the gun-unlock screen, either a gun or money, and lets the player claim
 * it for free or by watching a video. SetGunData fills the slot's colour and labels from a
 * GunConfig and stores it. While the slot is enabled, each gun-unlock event runs CheckLoseItem,
 * which reveals the take buttons once the stored gun is allowed. FreeTake and VideoTake then
 * either claim the reward directly or go through a random chance or the video flow, and the taken
 * flag stops all of these once it is set.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public partial class UnlockGunSlot : BaseMonoBehaviour
{
	[SerializeField] private RectTransform slotRoot;
	[Space]
	[SerializeField] private Image boosterImage;
	[SerializeField] private Image backImage;
	[SerializeField] private Text boosterName;
	[SerializeField] private Text boosterValue;
	[Space]
	[SerializeField] private RectTransform freeTakeRoot;
	[SerializeField] private RectTransform freeTakeButtonRoot;
	[SerializeField] private VideoWait waitForVid;
	[SerializeField] private RectTransform videoTakeButtonRoot;
	[SerializeField] private List<Text> unlockTextFields;

	// Модели

	private GunConfig currentCfg;
	/// <summary>
	/// Set by SetGunData and cleared by CheckLoseItem, so only a slot still in its tutorial setup
	/// skips the random and video paths.
	/// </summary>
	private bool tutorialGuns;
	/// <summary>
	/// When true, the take methods skip the currentCfg.Allowed check, so a money slot never needs a
	/// GunConfig.
	/// </summary>
	private bool isMoneySlot;
	private bool coinsTaken;

	public UnlockGunSlotRoot SlotsRoot { get; set; }
	private bool taken;







	#region << Сетап >>

	// Возвращаемся
	private void OnEnable()
	{
		// Subscribes only while enabled and unsubscribes in OnDisable, so inactive slots ignore
		// unlocks and the static event keeps no disabled slot alive.
		GunsManager.OnNewGunUnlocked += OnNewGunUnlocked;
	}
	// Покидаем
	private void OnDisable()
	{
		GunsManager.OnNewGunUnlocked -= OnNewGunUnlocked;
	}
	// Перечек слота монет если такой есть
	public void RecheckCoinSlots()
	{
		if (!isMoneySlot)
			return;

		bool haveChanges = false;

		if (haveChanges)
			SetMoneyData();
		else
			CheckLoseItem();
	}
	#endregion


	#region << Обновление >>
	// Новый ган создан
	private void OnNewGunUnlocked(GunType type)
	{
		CheckLoseItem();
	}
	// Установка для слота денег
	public void SetMoneyData()
	{
		isMoneySlot = true;
	}
	// Установка для слота гана данных
	public void SetGunData(GunConfig cfg, bool isTutorialGuns)
	{
		if (cfg == null)
			return;

		Image img = slotRoot.GetComponent<Image>();

		// Two stars and three stars each get their own colour, and any other star count falls
		// through to the third colour.
		if (cfg.Stars == 2)
		{
			img.color = new Color(176f / 255f, 148f / 255f, 122f / 255f);

		}
		else if (cfg.Stars == 3)
		{
			img.color = new Color(133f / 255f, 185f / 255f, 199f / 255f);

		}
		else
		{
			img.color = new Color(162f / 255f, 175f / 255f, 91f / 255f);
		}

		boosterName.text = cfg.GunName;
		// For a weapon type "Pistol" the key is "unlock_type_pistol"; Translate looks up the key
		// argument, so the string it is called on does not matter here.
		string type = "unlock_type_" + cfg.WeaponType.Type.ToLower();
		boosterValue.text = type.Translate(type);

		currentCfg = cfg;
		tutorialGuns = isTutorialGuns;
	}
	// Чек - можно ли снимать чексы
	public void CheckLoseItem()
	{
		tutorialGuns = false;

		if (taken)
			return;

		// Если гана нету пока что
		if (currentCfg == null || currentCfg.Allowed == false)
			return;

		ShowEffect(EffectType.ZoomIn);
		// Needs at least three unlock text fields, because the sizes of the first and third set
		// the range passed to SetFontSize.
		int minVal = unlockTextFields[0].fontSize;
		int maxVal = unlockTextFields[2].fontSize;
		SetFontSize(minVal, maxVal);

		freeTakeButtonRoot.gameObject.SetActive(true);
		videoTakeButtonRoot.gameObject.SetActive(true);
	}
	#endregion


	#region << Забираем >>
	// Бесплатно
	public void FreeTake()
	{
		// Есть шанс словить бесплатный вижуал
		if (!taken && (isMoneySlot || currentCfg.Allowed))
		{
			// If SetGunData was never called and this is not a money slot, currentCfg is null at
			// the condition above, so gun data must be set first.
			if (tutorialGuns)
			{
				TakeGun();
			}
			else
			{
				// A roll below the chance claims at once; otherwise only the free button is hidden
				// and the root is asked to continue, while the video button stays usable.
				if (UnityEngine.Random.Range(0f, 1f) < Constants.UnlockGunFreeTakeChance)
				{
					TakeGun();
					return;
				}
				int val = unlockTextFields[0].fontSize;
				SetFontSize(val, 50);

				freeTakeButtonRoot.gameObject.SetActive(false);

				//Окно закрывается в ранний пезрод 
				SlotsRoot.HideContinue();
			}
		}
	}

	// На виде
	public void VideoTake()
	{
		// Есть шанс словить бесплатный вижуал
		if (!taken && (isMoneySlot || currentCfg.Allowed))
		{
			if (tutorialGuns)
			{
				TakeGun();
			}
			else
			{
				int val = unlockTextFields[0].fontSize;
				SetFontSize(val, 50);
				videoTakeButtonRoot.gameObject.SetActive(false);
				// Light claims at once; Hard hands the placement to VideoWait, which shows the ad
				// now or waits for it to load. Any other reward type only hides the button.
				switch (GlobalController.WatchRewardType)
				{
					case RewardPuzzleWinType.Light:
					{
						TakeGun();
						break;
					}
					case RewardPuzzleWinType.Hard:
					{
						waitForVid.CheckPlacement(GlobalConfig.rewardVideo_Win_Placement);
						break;
					}
				}
			}
		}
	}

	#endregion

}
