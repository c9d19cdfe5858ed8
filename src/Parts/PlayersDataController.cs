/// <summary>
/// One shared instance bundling the balance and garage player data objects.
/// </summary>
public class PlayersDataController
{
    public static PlayersDataController playerData { get; } = new PlayersDataController();

    public BalanceData BalanceData { get; } = new BalanceData();
    public GaragePlayerData GaragePlayerData { get; } = new GaragePlayerData();
}
