/*
 * A GunWithBullets variant, and base of GunLaserMG, that holds a serialized spinRoot transform;
 * its Update and PlayBulletSound overrides run no code.
 */
using UnityEngine;

public class GunMinigun : GunWithBullets
{
	[SerializeField]
	private Transform spinRoot;

	protected override void Update()
	{
	}

	protected override void PlayBulletSound()
	{
	}
}
