public partial class MissionManager
{
    /// <summary>
    /// Hint value per mission type: Car gives 5, Driver 3, and Booster or any other type 2.
    /// </summary>
    private int GetHintValueByType(MissionType type)
    {
        switch (type)
        {
            case MissionType.Car:
                return 5;
            case MissionType.Driver:
                return 3;
            default:
                return 2;
        }
    }
}
