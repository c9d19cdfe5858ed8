/*
 * Plays short UI feedback effects on a canvas: floating damage numbers, coins that fly toward a
 * target, and an "I NEED MORE" popup that also shows a notice panel. Every effect is driven by
 * LeanTween delays and tweens. Coins and texts are taken from two stacks before anything is
 * instantiated, and some effects push their objects back onto those stacks when they finish. New
 * coins are cloned from coinTemplateLink, so any change to that field affects every later coin
 * spawn.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using System.Runtime.InteropServices;
using Random = UnityEngine.Random;

/// <summary>
/// Accessed through the MonoBehaviourSingleton base, so one scene instance serves all callers.
/// </summary>
public class GemsCollect : MonoBehaviourSingleton<GemsCollect>
{
	[SerializeField]
	private RectTransform coinTemplateLink;
	[SerializeField]
	private RectTransform coinTemplateFinish;
	[SerializeField]
	private RectTransform adNotReadyText;

	[Space]
	[SerializeField]
	private RectTransform notEnoughMoney;

	[Space]
	[SerializeField]
	private RectTransform worldCoinsFinish;

	[Space]
	[SerializeField]
	private Text textTemplateLink;
	[SerializeField]
	private Color orangeColor;

	/// <summary>
	/// Reuse pools. Coins return only from SpawnCoinsFrom, and texts return only from the two popup
	/// methods.
	/// </summary>
	private Stack<RectTransform> _generatedCoins = new Stack<RectTransform>();
	private Stack<Text> _generatedTexts = new Stack<Text>();
	
	private bool adNotReadySpawned = false;
	private bool notEnoughMoenySpawned = false;
	
	private void Awake() {
		// Moves the coin template under the GUIPopupManager's canvas. Clones are instantiated
		// under the template's parent, so they land on that canvas too.
		var canvas = FindObjectOfType<GUIPopupManager>().GetComponent<Canvas>();
		coinTemplateLink.SetParent(canvas.transform);

		textTemplateLink.canvas.GetComponent<CanvasScaler>().dynamicPixelsPerUnit = 1;
	}

	/// <summary>
	/// Shows "-damage" in red at a world position, scales it to 1.5 and moves it upward over one
	/// second.
	/// </summary>
	public void SpawnTextInWorld(Vector3 worldPos, float damage) {
		var text = _generatedTexts.Count > 0 ? _generatedTexts.Pop() : Instantiate(textTemplateLink, textTemplateLink.transform.parent);
		text.gameObject.SetActive(true);

		text.text = $"-{damage}";
		text.color = Color.red;
		text.fontSize = 36;

		text.transform.position = worldPos;
		// Keeps the x and y of the world placement but flattens local z to 0 so the text sits on
		// the canvas plane.
		text.transform.localPosition = new Vector3(text.transform.localPosition.x, text.transform.localPosition.y, 0f);
		text.rectTransform.localScale = Vector3.one;
		text.transform.eulerAngles = Vector3.zero;

		var to = text.transform.localPosition;
		// Rises between a tenth and a fifth of the screen width; on a 1080-pixel-wide screen that
		// is 108 to 216 units.
		to.y += Random.Range(Screen.width/10f, Screen.width/5f);

		// Stops any tweens still running on a reused object before new ones start.
		LeanTween.cancel(text.gameObject);
		LeanTween.scale(text.rectTransform, Vector3.one * 1.5f, 0.1f);
		LeanTween.move(text.rectTransform, to, 1f);

		LeanTween.delayedCall(1f, () => {
			// Destroyed rather than pushed back, so damage texts are never returned to the pool.
			Destroy(text.gameObject);
		});
	}

	public void SpawnWorldCoins(Vector3 worldPos, [Optional] Action onComplete, float range = 200f)
	{
		var count = 2;
		var wait = 0;
		var done = 0;

		var from = Camera.main.WorldToScreenPoint(worldPos);
		// Converts world to screen coordinates, then into the local space of the text canvas's
		// parent.
		from = textTemplateLink.canvas.transform.parent.InverseTransformPoint(from);

		var _onComplete = onComplete == null ? (Action) (() => {
			SoundManager.Instance.PlaySound("cashOut", true);
		}) : () => {
			SoundManager.Instance.PlaySound("cashOut", true);
			onComplete();
		};
		
		var temp = this.coinTemplateLink;
		// Rebuilds the template on every call as a bare UI object with only an Image that copies
		// the old sprite and size, then destroys the old template. Later clones in both spawn
		// methods come from this rebuilt object.
		this.coinTemplateLink = new GameObject("coin") {
			layer = LayerMask.NameToLayer("UI")
		}.AddComponent<RectTransform>();
		
		this.coinTemplateLink.transform.SetParent(temp.transform.parent);
		this.coinTemplateLink.sizeDelta = temp.sizeDelta;
		
		var img = this.coinTemplateLink.gameObject.AddComponent<Image>();
		img.sprite = temp.GetComponent<Image>().sprite;
		img.useSpriteMesh = true;
		this.coinTemplateLink.gameObject.SetActive(false);
		Destroy(temp.gameObject);

		this.coinTemplateLink.transform.localPosition = from;
		// Balance is read once, before any delayed call runs.
		float gems = CharacterStatsData.Instance.GemsBalance.GetGems();
		
		for (int i = 0; i < count; i++)
		{
			// The integer overload excludes the maximum, so the delay is 0, 1 or 2 seconds.
			wait = Random.Range(0, 3);
			
			var coin = _generatedCoins.Count > 0 ? _generatedCoins.Pop() : Instantiate(coinTemplateLink, coinTemplateLink.transform.parent);
			coin.gameObject.SetActive(true);
			coin.transform.localPosition = from + new Vector3(Random.Range(-range, range), Random.Range(-range, range), 0f);

			var index = i;

			LeanTween.delayedCall(wait, () => {
				coin.position = worldCoinsFinish.position;

				// Splits gems evenly across coins, and the first coin takes the remainder. With 7
				// gems and 2 coins, coin 0 gets 3 + 1 = 4 and coin 1 gets 3, totalling 7.
				int gemsValue = (int)Mathf.Floor(gems / count);
				if (index == 0)
				{
					gemsValue += (int)(gems % count);
				}

				GBalance.CurrencyData.SubGems(gemsValue);
				coin.SetParent(worldCoinsFinish);

				// done is shared by all closures, so the callback runs once, after the last coin.
				if (++done == count)
				{
					_onComplete();
				}
			});
		}
	}
	
	public void NoEnoughMoneyText(RectTransform startFrom) {
		var text = _generatedTexts.Count > 0 ? _generatedTexts.Pop() : Instantiate(textTemplateLink, textTemplateLink.transform.parent);

		text.text = "I NEED MORE";
		text.color = orangeColor;
		text.fontSize = 40;

		text.transform.position = startFrom.position;
		text.transform.localRotation = Quaternion.identity;
		text.gameObject.SetActive(true);

		var to = text.transform.position;
		to.y += 200;

		LeanTween.cancel(text.gameObject);
		LeanTween.move(text.rectTransform, to, 1f);
		// Rotates the text's parent, which the fade completion resets to identity.
		LeanTween.rotateAroundLocal(text.transform.parent.gameObject, Vector3.forward, 4.25f, 4.25f);

		// The notEnoughMoney panel is visible from 1 s to 1.5 s.
		LeanTween.delayedCall(1f, () => {
			notEnoughMoney.gameObject.SetActive(true);
		});

		LeanTween.delayedCall(1.5f, () => {
			notEnoughMoney.gameObject.SetActive(false);
		});

		// After 1 s, fades to alpha 0.6 over 0.5 s, then returns the text to the pool and hides
		// it.
		LeanTween.value(gameObject, text.color, text.color.WithAlpha(.6f), 0.5f).setOnUpdate((Color color) =>{
			text.color = color;
		}).setDelay(1f).setOnComplete(() => {
			_generatedTexts.Push(text);
			text.transform.parent.localRotation = Quaternion.identity;
			text.gameObject.SetActive(false);
		});
	}
	
	/// <summary>
	/// Same sequence as NoEnoughMoneyText, but it toggles the adNotReadyText panel instead.
	/// </summary>
	public void AdNotReadyText(RectTransform startFrom) {
		var text = _generatedTexts.Count > 0 ? _generatedTexts.Pop() : Instantiate(textTemplateLink, textTemplateLink.transform.parent);

		text.text = "I NEED MORE";
		text.color = orangeColor;
		text.fontSize = 40;

		text.transform.position = startFrom.position;
		text.transform.localRotation = Quaternion.identity;
		text.gameObject.SetActive(true);

		var to = text.transform.position;
		to.y += 200;

		LeanTween.cancel(text.gameObject);
		LeanTween.move(text.rectTransform, to, 1f);
		LeanTween.rotateAroundLocal(text.transform.parent.gameObject, Vector3.forward, 4.25f, 4.25f);

		LeanTween.delayedCall(1f, () => { adNotReadyText.gameObject.SetActive(true); });

		LeanTween.delayedCall(1.5f, () => { adNotReadyText.gameObject.SetActive(false); });

		LeanTween.value(gameObject, text.color, text.color.WithAlpha(.6f), 0.5f).setOnUpdate((Color color) =>{
			text.color = color;
		}).setDelay(1f).setOnComplete(() => {
			_generatedTexts.Push(text);
			text.transform.parent.localRotation = Quaternion.identity;
			text.gameObject.SetActive(false);
		});
	}

	public void SpawnCoinsFrom(RectTransform startFrom, [Optional] Action onComplete, float range = 200f)
	{
		var count = 2;
		var wait = 0;
		var done = 0;

		var _onComplete = onComplete == null ? (Action) (() => {
			SoundManager.Instance.PlaySound("cashOut", true);
		}) : () => {
			SoundManager.Instance.PlaySound("cashOut", true);
			onComplete();
		};

		for (int i = 0; i < count; i++)
		{
			wait = Random.Range(0, 3);
			
			var coin = _generatedCoins.Count > 0 ? _generatedCoins.Pop() : Instantiate(coinTemplateLink, coinTemplateLink.transform.parent);
			coin.gameObject.SetActive(true);

			coin.localRotation = Quaternion.identity;
			coin.transform.position = startFrom.position;
			// Setting the world position first and then zeroing local z places the coin on the
			// canvas plane.
			coin.transform.localPosition = new Vector3(coin.transform.localPosition.x, coin.transform.localPosition.y, 0f);

			var from = coin.transform.localPosition + new Vector3(Random.Range(-range, range), Random.Range(-range, range), 0f);
			var to = coinTemplateFinish.transform.localPosition;
			// Matches z so the move stays in the plane of the scattered start point.
			to.z = from.z;

			var time = Random.Range(0.5f, 1f);

			coin.transform.localPosition = from;
			
			LeanTween.cancel(coin.gameObject);
			LeanTween.move(coin, to, time).setEase(LeanTweenType.easeOutCubic).setDelay(wait);
			// The rotation lasts 2 s after the delay, longer than the move (0.5 to 1 s), so its
			// completion fires after the coin has arrived. That completion hides the coin and
			// pools it.
			LeanTween.rotateAroundLocal(coin, Vector3.forward, 360 * 2, 2).setEaseInCubic().setEaseInCubic().setDelay(wait).setEase(LeanTweenType.easeOutCubic).setOnComplete(() => {
				coin.position = coinTemplateFinish.position;
				coin.gameObject.SetActive(false);
				_generatedCoins.Push(coin);
				if (++done == count)
					_onComplete();
			});
		}
	}
}
