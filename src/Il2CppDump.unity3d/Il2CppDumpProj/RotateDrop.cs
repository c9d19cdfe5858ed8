/*
 * Serializable rotate-style drop settings: min/max ranges for rotation time and force, a rotation
 * axis vector, and an AnimationCurve shaping the rotation over time.
 */
using System;
using UnityEngine;

[Serializable]
public class RotateDrop : DropConfig
{
	public float RotateForce
	{
		get
		{
			return default(float);
		}
	}

	public float RotateTime
	{
		get
		{
			return default(float);
		}
	}

	public RotateDrop()
	{
	}

	public float rotateTimeMin;

	public float rotateTimeMax;

	public Vector3 rotateVector;

	public float rotateForceMin;

	public float rotateForceMax;

	public AnimationCurve rotateCurve;
}
