/*
 * Slides each UI item between its hidden and shown local positions with LeanTween, first
 * cancelling any tweens already on that item.
 */
using System.Collections.Generic;
using UnityEngine;

public class TweensManager
{
	public void Play(List<ScreenItemTransition> transitions, bool show, bool immediately)
	{
		foreach (var transition in transitions)
		{
			LeanTween.cancel(transition.item.gameObject);
			// Snaps to the opposite end first, so each slide starts from a known place; with
			// immediately set, the item then jumps straight to the end.
			transition.item.localPosition = show ? transition.hidePosition : transition.showPosition;
			var to = show ? transition.showPosition : transition.hidePosition;
			if (immediately)
				transition.item.localPosition = to;
			else
				LeanTween.move(transition.item, to, transition.time).setDelay(transition.delay);
		}
	}
}
