/*
 * Shared constants: a 0.5 free-take chance and an opaque outline colour for the UI.
 */
using UnityEngine;

public static class Constants
{
	public const float UnlockGunFreeTakeChance = 0.5f;

	public static class UI
	{
		public static readonly Color OutlineColorBlue = new Color(0.2f, 0.6f, 1f, 1f);
	}
}
