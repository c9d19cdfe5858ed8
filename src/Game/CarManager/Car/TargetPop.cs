/*
 * Singleton that hides its target and shows the effect object instead.
 */
using UnityEngine;

public class TargetPop : MonoBehaviourSingleton<TargetPop>
{
	public GameObject effectLink;

	[SerializeField]
	private GameObject target;

	public void DestroyTarget()
	{
		target.SetActive(false);
		effectLink.SetActive(true);
	}
}
