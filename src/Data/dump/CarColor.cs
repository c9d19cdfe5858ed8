/*
 * Serializable shop color entry pairing a car color with its cost.
 */
using System;
using UnityEngine;

[Serializable]
public class CarColor
{
	public Color mainColor;

	public int cost;
}
