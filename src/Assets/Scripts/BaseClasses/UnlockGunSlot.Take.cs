/*
 * Taking a gun marks the slot taken, hides both take buttons, unlocks the gun for free and then
 * calls SlotsRoot.CheckLoseItem; the zoom-in effect scales the slot up from zero with an
 * overshoot.
 */
using UnityEngine;

public partial class UnlockGunSlot
{
	// Забираем ган
	private void TakeGun()
	{
		taken = true;
		freeTakeButtonRoot.gameObject.SetActive(false);
		videoTakeButtonRoot.gameObject.SetActive(false);
		GunsManager.Instance.UnlockNewGun(currentCfg.type, free: true);
		SlotsRoot.CheckLoseItem();
	}

	private void ShowEffect(EffectType type)
	{
		switch (type)
		{
			case EffectType.ZoomIn:
				slotRoot.localScale = Vector3.zero;
				LeanTween.scale(slotRoot, Vector3.one, 0.3f).setEase(LeanTweenType.easeOutBack);
				break;
		}
	}

	// Размер шрифта полей от первого к последнему
	private void SetFontSize(int min, int max)
	{
		// Three fields with min 10 and max 20 get sizes 10, 15 and 20; a single field gets min.
		for (int i = 0; i < unlockTextFields.Count; i++)
			unlockTextFields[i].fontSize = (int)Mathf.Lerp(min, max, i / (float)Mathf.Max(unlockTextFields.Count - 1, 1));
	}
}
