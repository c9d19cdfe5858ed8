/*
 * Controls a popup that plays its list of item transitions through a shared tween manager, whether
 * it is being shown or hidden. Both Show and Hide go through one path. That path starts the
 * tweens, then waits as long as the longest transition lasts before running an optional callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public class GUIPopup : MonoBehaviour
{
	[SerializeField]
	protected float delay;

	[SerializeField]
	protected PopupId id;

	[SerializeField]
	protected RectTransform iphoneXRoot;

	[SerializeField]
	protected List<ScreenItemTransition> transitions;

	[SerializeField]
	private Material fadeMat;

	/// <summary>
	/// Created on first use by CachedTweenManager and reused for every later show or hide.
	/// </summary>
	private TweensManager cachedTweenManager;

	public Material FadeMat
	{
		get
		{
			return null;
		}
	}

	public PopupId Id
	{
		get
		{
			return id;
		}
	}

	public float Delay
	{
		get
		{
			return delay;
		}
	}

	private TweensManager CachedTweenManager
	{
		get
		{
			return cachedTweenManager ?? (cachedTweenManager = new TweensManager());
		}
	}

	/// <summary>
	/// This is the latest end time over all transitions. For example, transitions of (delay 0.2,
	/// time 0.3) and (delay 0, time 0.4) give 0.5. An empty list gives 0.
	/// </summary>
	public float MaxTransitionTime
	{
		get
		{
			float max = 0f;
			foreach (var transition in transitions)
				max = Mathf.Max(max, transition.delay + transition.time);
			return max;
		}
	}

	protected virtual void OnEnable()
	{
	}

	protected virtual void OnDisable()
	{
	}

	public virtual void Show(PopupArgs args, bool immediately = false, Action action = null)
	{
		HideAndShow(true, immediately, action);
	}

	public virtual void Hide(bool immediately = false, Action action = null)
	{
		HideAndShow(false, immediately, action);
	}

	/// <summary>
	/// When immediately is true, the callback is scheduled with no wait. Otherwise it waits
	/// MaxTransitionTime, so it runs once the tweens should have finished.
	/// </summary>
	private void HideAndShow(bool show, bool immediately, Action action = null)
	{
		CachedTweenManager.Play(transitions, show, immediately);
		StartCoroutine(CompleteAction(immediately ? 0f : MaxTransitionTime, action));
	}

	private IEnumerator CompleteAction(float time, Action action)
	{
		yield return new WaitForSeconds(time);
		action?.Invoke();
	}
}
