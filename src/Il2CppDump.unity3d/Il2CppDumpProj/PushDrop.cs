/*
 * Serializable push-style drop settings, editable in the inspector, giving min/max ranges for
 * unparent delay and drop force plus a drop direction vector.
 */
using System;
using UnityEngine;

[Serializable]
public class PushDrop : DropConfig
{
	public float DropForce
	{
		get
		{
			return default(float);
		}
	}

	public float UnparentTime
	{
		get
		{
			return default(float);
		}
	}

	public PushDrop()
	{
	}

	public float unparentTimeMin;

	public float unparentTimeMax;

	public Vector3 dropVector;

	public float dropForceMin;

	public float dropForceMax;
}
