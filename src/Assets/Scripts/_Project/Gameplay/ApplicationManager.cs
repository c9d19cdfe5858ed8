/*
 * Keeps player progress in PlayerPrefs and advances it each time PlayerManager raises
 * OnLevelChanged, subscribing only while enabled. NextLevel adds the current level's
 * progressPerLevel, marks the tutorial done and moves one step through the current world's flow;
 * when the step reaches flowLength it moves to the next world, resets the step to 0, and then
 * raises OnNextLevel. Start raises OnConfigLoaded. The static properties read the same saved keys,
 * so their values carry across sessions.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ApplicationManager : MonoBehaviourSingleton<ApplicationManager>
{
	private const string LEVEL = "PlayerLevel";
	private const string WORLD = "CurrentPlayedWorld";
	private const string WORLD_STEP = "CurrentPlayerWorldLevelStep";
	private const string PROGRESS = "CurrentProgress";
	private const string TUTORIAL = "TutorialCompleted";
	private const string INTERSTITIALS = "WatchedInterstitialsCount";
	[SerializeField]
	private ApplicationConfig config;
	[SerializeField]
	private List<LevelFlow> roundsList;
	public static event Action OnConfigLoaded;
	public static event Action OnNextLevel;
	public ApplicationConfig Config => config;
	public List<LevelFlow> RoundsList => roundsList;
	/// <summary>
	/// Gives null once the saved world index reaches the list's end; for example, world 3 with 3
	/// entries in roundsList.
	/// </summary>
	public LevelFlow CurrentLevelFlow => CurrentPlayedWorld < roundsList.Count ? roundsList[CurrentPlayedWorld] : null;
	public int CurrentLevelInRoundFlow => CurrentPlayerWorldLevelStep;
	public int CurrentLevel => PlayerPrefs.GetInt(LEVEL, 1);
	public static int CurrentPlayedWorld
	{
		get => PlayerPrefs.GetInt(WORLD, 0);
		private set => PlayerPrefs.SetInt(WORLD, value);
	}
	public static int CurrentPlayerWorldLevelStep
	{
		get => PlayerPrefs.GetInt(WORLD_STEP, 0);
		private set => PlayerPrefs.SetInt(WORLD_STEP, value);
	}
	public static int CurrentProgress
	{
		get => PlayerPrefs.GetInt(PROGRESS, 0);
		private set => PlayerPrefs.SetInt(PROGRESS, value);
	}
	public static bool IsTutorialCompleted
	{
		get => PlayerPrefs.GetInt(TUTORIAL, 0) == 1;
		private set => PlayerPrefs.SetInt(TUTORIAL, value ? 1 : 0);
	}
	public static int CurrentRound => CurrentPlayedWorld;
	/// <summary>
	/// Reads through Instance, so the singleton must exist; true once the world index has reached
	/// or passed roundsList's count.
	/// </summary>
	public static bool CurrentPlayedLastPrefabFlow => CurrentPlayedWorld >= Instance.roundsList.Count;
	public static string ABConfigVersion => Instance.config.abConfigVersion;
	public static int WatchedInterstitialsCount => PlayerPrefs.GetInt(INTERSTITIALS, 0);
	private void OnEnable()
	{
		PlayerManager.OnLevelChanged += NextLevel;
	}
	private void OnDisable()
	{
		PlayerManager.OnLevelChanged -= NextLevel;
	}
	private void Start()
	{
		OnConfigLoaded?.Invoke();
	}
	private void NextLevel()
	{
		LevelConfig level = LevelManager.Instance.CurrentLevelConfig;
		CurrentProgress += level.progressPerLevel;
		IsTutorialCompleted = true;
		CurrentPlayerWorldLevelStep++;
		// Example: flowLength 3 and the step going from 2 to 3 raises the world by one and puts
		// the step back at 0.
		if (CurrentPlayerWorldLevelStep >= level.levelConfig.flowLength)
		{
			CurrentPlayedWorld++;
			CurrentPlayerWorldLevelStep = 0;
		}
		OnNextLevel?.Invoke();
	}
}
