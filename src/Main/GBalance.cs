/*
 * Reads the saved gem count, zero by default, and subtracts from it through one shared instance.
 */
using UnityEngine;

public class GBalance
{
	private const string GEMS_KEY = "gemsAmount";

	public static readonly GBalance CurrencyData = new GBalance();

	public int GetGems()
	{
		return PlayerPrefs.GetInt(GEMS_KEY, 0);
	}

	public void SubGems(int gems)
	{
		PlayerPrefs.SetInt(GEMS_KEY, GetGems() - gems);
	}
}
