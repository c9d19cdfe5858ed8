/*
 * Keeps three randomly generated missions saved as JSON in PlayerPrefs and tracks progress toward
 * them. Awake fills the working tables, and Start loads saved missions or generates a new set.
 * IncreaseMissionValue adds progress to matching missions and passes finished ones to
 * CompleteMissionAtIndex, which pays a combined bonus once every mission is complete and raises
 * completion events. Storage is written only by the CurrentMissions setter, so changes to the list
 * are saved by reassigning it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

public partial class MissionManager : MonoBehaviourSingleton<MissionManager>
{
    public static event Action OnMissionComplete;

    private const string CURRENT_MISSIONS = "CURRENT_MISSIONS";
    private const string COMPLETED_MISSIONS = "COMPLETED_MISSIONS";

    [SerializeField]
    private List<MissionTypeScore> _difficultyScore;

    [SerializeField] private List<DifficultyReward> _difficultyRewards;

    private List<MissionConfig> currentMissions;
    private List<MissionType> availableMissionTypes;
    private List<MissionTypeScore> difficultyScore;
    private List<DifficultyReward> difficultyReward;

    /// <summary>
    /// Loads from PlayerPrefs on the first read only and stays null when nothing has been saved,
    /// which Start uses to decide whether to generate. The setter serializes and saves the whole
    /// list on every assignment.
    /// </summary>
    public List<MissionConfig> CurrentMissions
    {
        get
        {
            if (currentMissions == null && PlayerPrefs.HasKey(CURRENT_MISSIONS))
                currentMissions = JsonConvert.DeserializeObject<List<MissionConfig>>(PlayerPrefs.GetString(CURRENT_MISSIONS));

            return currentMissions;
        }
        set
        {
            currentMissions = value;
            PlayerPrefs.SetString(CURRENT_MISSIONS, JsonConvert.SerializeObject(currentMissions));
        }
    }

    private List<MissionType> AvailableMissionTypes
    {
        get { return availableMissionTypes; }
    }

    private List<MissionTypeScore> DifficultyScore
    {
        get { return difficultyScore; }
    }

    private List<DifficultyReward> DifficultyReward
    {
        get { return difficultyReward; }
    }

    public int CompletedMissionCount
    {
        get { return PlayerPrefs.GetInt(COMPLETED_MISSIONS, 0); }
        private set { PlayerPrefs.SetInt(COMPLETED_MISSIONS, value); }
    }

    public bool IsMissionsAvailable
    {
        get { return AvailableMissionTypes.Count > 0; }
    }

    void Awake()
    {
        availableMissionTypes = Enum.GetValues(typeof(MissionType)).Cast<MissionType>().ToList();
        difficultyScore = _difficultyScore;
        difficultyReward = _difficultyRewards;
    }

    // Start is called before the first frame update
    void Start()
    {
        if (CurrentMissions == null)
            GenerateMissions();
    }

    private void GenerateMissions()
    {
        CurrentMissions = new List<MissionConfig>();
        for (int i = 0; i < 3; i++)
        {
            MissionConfig newMission = ReturnNewMission(i);
            CurrentMissions.Add(newMission);
        }
        // Adding to the list does not save it; reassigning the same list through the setter writes
        // all three missions to PlayerPrefs.
        CurrentMissions = currentMissions;
    }
    
    public int GetRewardForDifficulty(MissionDifficulty type)
    {
        // The first table entry for the difficulty wins; a difficulty with no entry yields 0.
        var data = difficultyReward.FirstOrDefault((x) => x.type == type);
        if (data != null)
            return data.reward;

        return 0;
    }

    public int GetRewardForMissionAtIndex(int index)
    {
        MissionConfig missionConfig = CurrentMissions[index];
        return missionConfig.reward;
    }

    public void CompleteMissionAtIndex(int index)
    {
        MissionConfig missionConfig = CurrentMissions[index];
        missionConfig.completed = true;
        CurrentMissions[index] = missionConfig;

        bool allCompleted = true;
        foreach (MissionConfig config in CurrentMissions)
        {
            if (!config.completed)
                allCompleted = false;
        }

        // Pays 45000 plus every mission's reward, e.g. rewards 100, 200 and 300 give 45600.
        if (allCompleted)
        {
            int commonReward = 45000;
            foreach (MissionConfig config in CurrentMissions)
            {
                commonReward += config.reward;
            }
            
            LocalDataProvider.Profile.AddResource(ResourceType.Money, commonReward);
        }

        OnMissionComplete?.Invoke();
        
        GlobalEvents.CurrenciesChanged?.Invoke();
    }
    
    public void CollectFinalReward()
    {
        CompletedMissionCount = 0;
        GenerateMissions();
    }
    
    private MissionConfig ReturnNewMission(int index)
    {
        MissionConfig newMission = new MissionConfig();
        newMission.type = availableMissionTypes.PickRandom();

        // Only difficulties whose points threshold is at or below the player's level can be
        // picked.
        newMission.difficulty = difficultyScore.Where(x => x.points <= LocalDataProvider.PlayerData.level).ToList()
            .PickRandom().difficulty;

        // Example: a hint value of 5 and a difficulty whose numeric value is 2 give a target of 5
        // * 2 * 3 = 30.
        newMission.targetValue = GetHintValueByType(newMission.type) * (int)newMission.difficulty * 3;

        newMission.reward = GetRewardForDifficulty(newMission.difficulty);

        // Add a hint
        newMission.hint = GetMissionHintByType(newMission, newMission.targetValue);
        
        return newMission;
    }

    public void IncreaseMissionValue(MissionType type, int increase = 1)
    {
        // Works on a copy so it can be reassigned to CurrentMissions afterwards, which saves the
        // progress; indices match CurrentMissions, so CompleteMissionAtIndex(i) addresses the same
        // mission.
        List<MissionConfig> configs = new List<MissionConfig>(CurrentMissions);
        for (int i = 0; i < configs.Count; i++)
        {
            if (configs[i].type == type)
            {
                configs[i].value += increase;

                // The completed check stops a mission that keeps gaining value from being
                // completed again.
                if (configs[i].value >= configs[i].targetValue && !configs[i].completed)
                {
                    CompleteMissionAtIndex(i);
                }

                CurrentMissions = new List<MissionConfig>(configs);
            }
        }
    }

    public string GetMissionHintByType(MissionConfig cfg, int value)
    {
        int hintValue = GetHintValueByType(cfg.type);
        // Example: value 30 with a hint value of 5 gives hintCount 6, so the text uses the plural
        // type name and ends with SKILL X6; a count of 0 also takes the plural form.
        int hintCount = (int)Math.Round(value / (double)hintValue);
        return $"{cfg.type} " + hintCount + " " + (hintCount > 1 || hintCount == 0 ? $"{cfg.type}S" : $"{cfg.type}") + $" SKILL X{hintCount}";
    }
}
