/*
 * Serializable group of images and texts faded together. It has a timer value and an isFaded flag.
 * FadeOut can optionally stop at half alpha, and tweens can be cancelled privately.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class UIElementsFading
{
	public float timer;

	public List<Image> images;

	public List<Text> texts;

	public bool isFaded { get; set; }

	public void FadeIn(bool immediately)
	{
	}

	public void FadeOut(bool immediately, bool halfAlpha = false)
	{
	}

	private void CancelTweens()
	{
	}
}
