/// <summary>
/// Both properties call PlayerData.GetData afresh on every read.
/// </summary>
public static class LocalDataProvider
{
    public static PlayerData PlayerData => PlayerData.GetData();

    public static PlayerData Profile => PlayerData.GetData();
}
