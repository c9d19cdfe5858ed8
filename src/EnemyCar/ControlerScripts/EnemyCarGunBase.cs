/*
 * Base for enemy car guns bound to a car view. AddGunScript stores the view through OnCarCreated
 * and only then calls StartBehaviour; the other hooks do nothing here. Delay waits the inspector
 * delay, then runs the action with the given position.
 */
using System;
using System.Collections;
using UnityEngine;

public class EnemyCarGunBase : BaseMonoBehaviour
{
	[SerializeField] protected Transform target;
	[SerializeField] private float delay;

	protected CarViewBase view;

	public DefaultEnemyCarGunSettings Settings { get; set; }

	protected bool AnyOneIsAlive()
	{
		// True if any view in the controller's list is not destroyed; false for an empty list.
		return EnemyCarViewController.Instance.Views.Exists(x => !x.IsCarDestroyed());
	}

	protected IEnumerator Delay(Action<Vector3> action, Vector3 value)
	{
		yield return delay.Sec();
		action(value);
	}

	public void AddGunScript(CarViewBase carView)
	{
		OnCarCreated(carView);
		StartBehaviour();
	}

	public virtual void OnCarCreated(CarViewBase carView)
	{
		view = carView;
	}

	public virtual void CleanCarView()
	{
		view = null;
	}

	public virtual void StartBehaviour()
	{
	}

	public virtual void StopBehaviour()
	{
	}

	public virtual void OnPlayedDead()
	{
	}
}
