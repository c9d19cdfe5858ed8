/*
 * Serializable settings for a dropped object: a time to disable its collider, plus min/max ranges
 * for drop direction and force.
 */
using System;
using UnityEngine;
[Serializable]
public class BaseDropConfig
{
	public float disableColliderTime;
	public Vector3 dropVectorMin;
	public Vector3 dropVectorMax;
	public float dropForceMin;
	public float dropForceMax;
	public Vector3 DropVector => default(Vector3);
	public float DropForce
	{
		get
		{
			return default(float);
		}
	}
}
