using System;
using System.Collections;
using UnityEngine;

public class ParticlesPoolObject : BaseMonoBehaviour
{
	private ParticleSystem[] PSystems
	{
		get
		{
			return null;
		}
	}

	private void OnDisable()
	{
	}

	private IEnumerator LifeCoroutine(Action completeAction)
	{
		return null;
	}

	public void OnCreateFromPool(Action onComplete)
	{
	}

	private void OnMoveToPool()
	{
	}

	public ParticlesPoolObject()
	{
	}

	[SerializeField]
	private float lifeTime;

	private float currentTimer;

	private ParticleSystem[] _pSystems;

	private Coroutine lifeTimeCoroutine;
}
