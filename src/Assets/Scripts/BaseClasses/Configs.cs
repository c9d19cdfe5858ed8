using UnityEngine;

/// <summary>
/// Сохраненные настройки игрока
/// </summary>
public static class Configs
{
	public static bool IsVibroOn
	{
		get { return PlayerPrefs.GetInt("vibroOn", 1) == 1; }
		set { PlayerPrefs.SetInt("vibroOn", value ? 1 : 0); }
	}
}
