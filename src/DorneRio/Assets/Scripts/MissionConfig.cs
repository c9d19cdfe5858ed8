/*
 * Holds one mission's settings and counters, and derives completion and a progress fraction from
 * value against targetValue.
 */
using Newtonsoft.Json;

[System.Serializable]
public class MissionConfig
{
    public MissionType type;
    public MissionDifficulty difficulty;
    public int value;
    public int targetValue;
    public int reward;
    public string hint;
    public bool completed;

    /// <summary>
    /// Derived from value, so Json.NET leaves it out of serialized output.
    /// </summary>
    [JsonIgnore]
    public bool IsComplete
    {
        get
        {
            return value >= targetValue;
        }
    }

    [JsonIgnore]
    public float CurrentMissionProgress
    {
        get
        {
            // Caps progress at 1 once value reaches the target; for example, value 3 with target 5
            // gives 0.6.
            if (IsComplete) return (float)targetValue/ targetValue;
            else return (float)value / targetValue;
        }
    }
}
