/// <summary>
/// One shared instance whose gem balance reads GBalance.CurrencyData on each access.
/// </summary>
public class CharacterStatsData
{
	public static readonly CharacterStatsData Instance = new CharacterStatsData();

	public GBalance GemsBalance
	{
		get
		{
			return GBalance.CurrencyData;
		}
	}
}
