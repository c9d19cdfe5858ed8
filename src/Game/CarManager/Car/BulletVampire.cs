/*
 * Bullet type carrying an extra driver damage amount set in the inspector.
 */
using UnityEngine;

public class BulletVampire : BulletBase
{
	[SerializeField]
	private int driverDamageAdd;

	public int DriverDamageAdd => driverDamageAdd;
}
