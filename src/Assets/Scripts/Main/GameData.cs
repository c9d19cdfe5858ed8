/// <summary>
/// Looks up localized text keyed by the id's decimal string, which falls back to that string.
/// </summary>
public static class GameData
{
	public static string GetString(int id)
	{
		return LocalizationManager.GetText(id.ToString());
	}
}
