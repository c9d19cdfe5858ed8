/// <summary>
/// Reads and spends the player's coins through the PlayerManager singleton.
/// </summary>
public static class CurrencyManager
{
    public static int GetCoins() => MonoBehaviourSingleton<PlayerManager>.Instance.Coins;

    public static void SpendSoft(int amount) => MonoBehaviourSingleton<PlayerManager>.Instance.Coins -= amount;
}
