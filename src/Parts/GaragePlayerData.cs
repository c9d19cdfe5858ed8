/// <summary>
/// Passes car damage on to the player through PlayerManager.
/// </summary>
public class GaragePlayerData
{
    public void DamageSelectedCar(float damage)
    {
        PlayerManager.Instance.DamagePlayer(damage);
    }
}
