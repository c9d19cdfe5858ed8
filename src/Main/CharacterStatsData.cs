public class CharacterStatsData
{
	public static readonly CharacterStatsData Instance = new CharacterStatsData();

	public GBalance CalcClist
	{
		get
		{
			return GBalance.CurrencyData;
		}
	}
}
