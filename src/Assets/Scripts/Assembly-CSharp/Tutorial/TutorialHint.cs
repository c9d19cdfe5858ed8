/*
 * Tutorial hint holding an inspector-set Animator; PlayShoot and PlayDodge have empty bodies.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialHint : BaseMonoBehaviour
{
	[SerializeField]
	private Animator _animator;

	public void PlayShoot()
	{
	}

	public void PlayDodge()
	{
	}
}
