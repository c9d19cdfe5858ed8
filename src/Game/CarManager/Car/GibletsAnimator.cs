/*
 * Restarts the Giblets animator state from its beginning on each call.
 */
using UnityEngine;

public class GibletsAnimator : MonoBehaviour
{
	[SerializeField]
	private Animator animator;

	public void PlayAnimation()
	{
		animator.Play("Giblets", -1, 0.0f);
	}
}
