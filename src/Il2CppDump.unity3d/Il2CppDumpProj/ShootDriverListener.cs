/*
 * Shot listener placed on a driver, referencing its CarDriverBase and marking via an inspector
 * flag whether this collider is the head.
 */
using UnityEngine;

public class ShootDriverListener : ShootListener
{
	public CarDriverBase Driver
	{
		get
		{
			return null;
		}
	}

	public bool IsHead
	{
		get
		{
			return default(bool);
		}
	}

	public override void OnShotHitted(float damage)
	{
	}

	public ShootDriverListener()
	{
	}

	[SerializeField]
	private CarDriverBase driver;

	[SerializeField]
	private bool isHead;
}
