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
			return null;
		}
	}

	public float MaxTransitionTime
	{
		get
		{
			return 0f;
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
	}

	public virtual void Hide(bool immediately = false, Action action = null)
	{
	}

	private void HideAndShow(bool show, bool immediately, Action action = null)
	{
	}

	private IEnumerator CompleteAction(float time, Action action)
	{
		return null;
	}
}
