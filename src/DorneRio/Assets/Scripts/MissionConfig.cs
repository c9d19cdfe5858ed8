using Newtonsoft.Json;

[System.Serializable]
public class MissionConfig
{
    public MissionType Type;
    public MissionDifficulty difficulty;
    public int CurrentValue;
    public int NeedValue;

    [JsonIgnore]
    public bool IsComplete
    {
        get
        {
            return CurrentValue >= NeedValue;
        }
    }

    [JsonIgnore]
    public float CurrentMissionProgress
    {
        get
        {
            if (IsComplete) return (float)NeedValue/ (float)NeedValue;
            else return (float)CurrentValue / (float)NeedValue;
        }
    }
}
