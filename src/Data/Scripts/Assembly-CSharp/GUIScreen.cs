/*
 * Base component for a screen identified by a ScreenId. It holds a start delay and a list of item
 * transitions. Show, Hide, ForceShow and ForceHide are all virtual with the same arguments, so
 * subclasses such as the level-failed screen can replace them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class GUIScreen : MonoBehaviour
{
	[SerializeField]
	protected float delay;

	[SerializeField]
	protected ScreenId id;

	[SerializeField]
	protected List<ScreenItemTransition> transitions;

	private TweensManager cachedTweenManager;

	public ScreenId Id
	{
		get
		{
			return id;
		}
	}

	/// <summary>
	/// Unlike the popup's Delay, this one is virtual, so a subclass can report a delay other than
	/// the serialized field.
	/// </summary>
	public virtual float Delay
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

	public virtual void Show(bool immediately = false, Action action = null)
	{
	}

	public virtual void Hide(bool immediately = false, Action action = null)
	{
	}

	/// <summary>
	/// The Force variants take the same immediately flag and optional callback as Show and Hide.
	/// </summary>
	public virtual void ForceShow(bool immediately = false, Action action = null)
	{
	}

	public virtual void ForceHide(bool immediately = false, Action action = null)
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
