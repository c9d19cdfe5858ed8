/*
 * Runs an action once, after a delay in scaled seconds, as a coroutine started on the owner.
 */
using System;
using System.Collections;
using UnityEngine;

public static class CoroutineHelper
{
	public static Coroutine LateCall(MonoBehaviour owner, Action action, float delay)
	{
		return owner.StartCoroutine(Call(action, delay));
	}
	private static IEnumerator Call(Action action, float delay)
	{
		yield return new WaitForSeconds(delay);
		action();
	}
}
