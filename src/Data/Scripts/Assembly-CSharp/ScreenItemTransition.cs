/*
 * Serializable slide settings for one UI item: hidden and shown positions, delay and duration.
 */
using System;
using UnityEngine;

[Serializable]
public class ScreenItemTransition
{
	public RectTransform item;

	public Vector3 hidePosition;

	public Vector3 showPosition;

	public float delay;

	public float time;
}
