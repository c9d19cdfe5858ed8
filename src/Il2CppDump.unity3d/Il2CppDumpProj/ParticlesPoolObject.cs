/*
 * Pooled particle effect: StartParticle moves the object, activates it and plays its child
 * particle systems, while PlayFx also waits lifeTime seconds before handing itself to the callback
 * given to Init.
 */
using System;
using System.Collections;
using UnityEngine;

public class ParticlesPoolObject : BaseMonoBehaviour
{
	/// <summary>
	/// Cached on first read, so particle systems added or activated under the object later are not
	/// picked up.
	/// </summary>
	private ParticleSystem[] PSystems
	{
		get
		{
			return _pSystems ?? (_pSystems = GetComponentsInChildren<ParticleSystem>());
		}
	}

	private void OnDisable()
	{
	}

	private IEnumerator LifeCoroutine(Action completeAction)
	{
		yield return new WaitForSeconds(lifeTime);
		completeAction();
	}

	public void Init(Action<ParticlesPoolObject> onComplete)
	{
		onLifeEnd = onComplete;
	}

	/// <summary>
	/// Init must come first, or the lifetime callback is null when invoked; StartParticle runs
	/// before StartCoroutine because it activates the object a coroutine needs.
	/// </summary>
	public void PlayFx()
	{
		StartParticle(transform.position);
		lifeTimeCoroutine = StartCoroutine(LifeCoroutine(() => onLifeEnd(this)));
	}

	public void OnCreateFromPool(Action onComplete)
	{
	}

	public void StartParticle(Vector3 position)
	{
		transform.position = position;
		gameObject.SetActive(true);
		foreach (var ps in PSystems)
			ps.Play();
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

	private Action<ParticlesPoolObject> onLifeEnd;
}
