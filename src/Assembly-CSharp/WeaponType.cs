/*
 * Serializable class holding a type name as a plain string.
 */
using System;

[Serializable]
public class WeaponType
{
	public string Type;
}
