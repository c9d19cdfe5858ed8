/*
 * Puts a single car on show for the booster shop and slides it in and out with DOTween.
 * CreateCarView must run first, because every later step reads the stored view. OnLevelStarted
 * with no delay tweens the view's StartPos to its EndPos, playing the walk animation at the start
 * and the stop animation at the end. When the shop menu's title action fires, the reverse tween
 * runs. It uses the two positions cached by the forward move, so it assumes that move has already
 * happened.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class CarBoosterShop : CarBase
{
	public static event Action OnDisplayBoosterShop;    

	private Vector3 offsetMain;

	private Vector3 defPosMain;

	private CarViewBase OverrideCarViewLink { get; set; }
    
	protected override void OnEnable()
	{
		ShopMenu.OnTitleAction += OnBoosterShopClosed;
		CarBase.OnCarDestroyed += CheckCarHp;
		CarViewBase.OnAbilityActiveState += OnAbility;
	}

	protected override void OnDisable()
	{
		ShopMenu.OnTitleAction -= OnBoosterShopClosed;
		CarBase.OnCarDestroyed -= CheckCarHp;
		CarViewBase.OnAbilityActiveState -= OnAbility;
	}

	public override void CreateCarView(CarViewBase carViewLink, CarHealth cfg)
	{
		// Kept in a property because both tweens and the close handler write to this view's
		// StartPos.
		OverrideCarViewLink = carViewLink;
		OverrideCarViewLink.ChangeMainGoState(true);
		// Registers this view as the main car with the Rotate singleton.
		Rotate.Instance.SetMainCar(OverrideCarViewLink);
		UpdateCarView(cfg);
	}

	public override void OnLevelStarted(float delay = 0f, bool firstCar = false)
	{
		// Any positive delay skips the slide-in completely, so only an immediate start moves the
		// car.
		if (delay > 0f)
			return;
		walkDoneAction();
	}

	private void walkDoneAction()
	{
		MoveCarOffsetToDefaultPos(OverrideCarViewLink.CarStop, OverrideCarViewLink.CarWalk);
	}

	private void UpdateCarView(CarHealth cfg)
	{
		// Replaces the base list with a one-element list holding only this view.
		CurrentCarView = new List<CarViewBase> { OverrideCarViewLink };
		OverrideCarViewLink.Init(cfg);
	}

	private void OnAbility(bool active)
	{
	}

	private void MoveCarOffsetToDefaultPos(Action onComplete, Action onStart = null, float delay = 0f)
	{
		// Caches both ends of the move so OnBoosterShopClosed can run it backwards later.
		offsetMain = OverrideCarViewLink.StartPos;
		defPosMain = OverrideCarViewLink.EndPos;
		Vector3 offset = offsetMain;
		// Writes each tween step into the view's StartPos, which moves it from StartPos to EndPos
		// in 0.1s.
		DOTween.To(() => offset, delegate (Vector3 x)
		{
			offset = x;
			OverrideCarViewLink.StartPos = offset;
		}, defPosMain, 0.1f).ChangeStartValue(offset).SetDelay(delay)
			.OnStart(delegate
			{
				if (onStart != null)
				{
					onStart();
				}
			})
			.OnComplete(delegate
			{
				if (onComplete != null)
				{
					onComplete();
				}
			});
	}

	private void OnBoosterShopClosed()
	{
		float moveEndTime = 0.25f;
		Vector3 offset = offsetMain;
		// Starts at the cached end point and returns to the cached start point in 0.1s. With
		// moveEndTime 0.25 the delay is 0.15s, so the move ends at 0.25s.
		DOTween.To(() => offset, delegate (Vector3 x)
		{
			offset = x;
			OverrideCarViewLink.StartPos = offset;
		}, offset, 0.1f).ChangeStartValue(defPosMain).SetDelay(moveEndTime - 0.1f)
			.OnStart(delegate
			{
				OverrideCarViewLink.CarWalk();
			})
			.OnComplete(delegate
			{
				OverrideCarViewLink.CarStop();
				// Clears the cached start point, so a second close before a new forward move would
				// tween back to the origin.
				offsetMain = Vector2.zero;
			});
	}

	public override void CleanCars()
	{
	}

	public override void CheckCarHp()
	{
	}
}
