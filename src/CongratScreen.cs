/*
 * Backs a congratulations screen as a GUIScreen subclass, holding Inspector-assigned references
 * for a fade image and curve, reward, world and level text, world progress, a new-car progress
 * area, two video waits, per-state configs and boss-chest links. Public methods such as Show,
 * Hide, OnNextBtnClicked and OnClaimTripleReward are what other code can call. Private fields keep
 * the level coin count, the new car config, any created boss chest and the current CongratStates
 * value. The alias makes unqualified Random mean System.Random rather than UnityEngine.Random.
 */
using System;
using System.Collections.Generic;
using MoreMountains.NiceVibrations;
using UnityEngine;
using UnityEngine.UI;
using Random = System.Random;

public class CongratScreen : GUIScreen
{
	/// <summary>
	/// Readonly paths for the bonus, boss and booster-shop label images; as instance fields they
	/// exist per object rather than as compile-time constants.
	/// </summary>
	private readonly string BONUS_IMAGE = "Images/Congrats/bonus_label";
	private readonly string BOSS_IMAGE = "Images/Congrats/boss_label";
	private readonly string BOOSTERSHOP_IMAGE = "Images/Congrats/boostershop_label";
	[SerializeField]
	private Image fadeImage;

	[SerializeField]
	private AnimationCurve fadeCurve;

	[SerializeField]
	private RectTransform mainRoot;

	[SerializeField]
	[Space]
	private Text rewardCount;

	[SerializeField]
	private Text worldText;

	[SerializeField]
	private Text levelText;

	[SerializeField]
	[Space]
	private ProgressConfig worldProgress;

	[SerializeField]
	[Space]
	private RectTransform newCarRoot;

	[SerializeField]
	private Image newCarProgress;

	[SerializeField]
	private Transform newCarSlotRoot;

	[SerializeField]
	private Transform newCarSlot;

	[SerializeField]
	private VideoWait getNewCarWait;

	[SerializeField]
	private VideoWait claimX3Wait;

	/// <summary>
	/// Holds one ScreenStateConfig per entry, assigned in the Inspector.
	/// </summary>
	[SerializeField]
	[Space]
	private List<ScreenStateConfig> _stateConfigs;

	[SerializeField]
	private RectTransform noThxRoot;

	[SerializeField]
	[Space]
	private BossChest _bossChestLink;

	[SerializeField]
	private BossChest _moneyCaseLink;

	[SerializeField]
	private RectTransform bossLootHint;

	[SerializeField]
	private RectTransform bossLootButton;

	[SerializeField]
	private RectTransform bossLootChestRoot;

	[SerializeField]
	private UnlockGunSlotRoot _unlockGunSlotRoot;

	/// <summary>
	/// Records whether the rate-us prompt has already been shown.
	/// </summary>
	private bool rateUsShowed;

	private int levelCoins;

	private PlayerCarConfig newCarView;

	private BossChest createdBossChest;

	/// <summary>
	/// Both accessors are private, so only this class reads or changes the state.
	/// </summary>
	private CongratStates CurrentState { get; set; }

	public override void Show(bool immediately = false, Action action = null)
	{
		
	}

	public override void Hide(bool immediately = false, Action action = null)
	{
		
	}

	private void CreateRewardChest(BossChest _link)
	{
		
	}

	private void UpdateNewCarProgress()
	{
		
	}

	private void ShowFade()
	{
		
	}

	private void UpdateWorldProgress()
	{
		
	}

	private void IncreaseLevel()
	{
		
	}

	private void ShowRateUs()
	{
		
	}

	private void SetNewScreenState()
	{
		
	}

	public void OnNextBtnClicked()
	{
		
	}

	private void SimpleCollect()
	{
		
	}

	public void OnSkipClick()
	{
		
	}

	public void OnOptionsClick()
	{
		
	}

	public void OnClaimTripleReward()
	{
		
	}

	public void OnBossRewardChestOpen()
	{
		
	}

	public void OnBossRewardContinueClick()
	{
		
	}
}
