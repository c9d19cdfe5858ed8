/*
 * Serializable holder of a single float progress value.
 */
using System;

[Serializable]
public class GunProgress
{
	public float Progress;
}
