/*
 * Screen shown when a level is failed. It overrides the base Show and exposes click handlers for
 * skip, options and restart. It keeps separate restart and continue roots along with world, level
 * and armor text fields.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LevelFailedScreen : GUIScreen
{
	[SerializeField]
	private Text worldText;

	[SerializeField]
	private Text levelText;

	[SerializeField]
	private VideoWait skipBtn;

	[SerializeField]
	private RectTransform restartRoot;

	[SerializeField]
	private RectTransform continueRoot;

	[SerializeField]
	private Text continueArmor;

	/// <summary>
	/// Per-instance flag kept across calls to Show and the click handlers.
	/// </summary>
	private bool opened;

	public override void Show(bool immediately = false, Action action = null)
	{
	}

	public void OnSkipClicked()
	{
	}

	public void OnOptionsClick()
	{
	}

	public void OnRestartBtnClicked()
	{
	}
}
