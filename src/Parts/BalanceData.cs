/// <summary>
/// Adds coins to the player through PlayerManager as money booster income.
/// </summary>
public class BalanceData
{
    public void AddCoins(int amount)
    {
        MonoBehaviourSingleton<PlayerManager>.Instance.AddCoins(amount, GameConstants.IncomePlaces.MoneyBooster);
    }
}
