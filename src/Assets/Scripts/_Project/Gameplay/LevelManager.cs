using System;
using System.Collections;
using System.Collections.Generic;
using Dreamteck.Forever;
using MoreMountains.NiceVibrations;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;
public class LevelManager : MonoBehaviourSingleton<LevelManager>
{
	public enum SequenceName
	{
		None,
		Level,
		Finish,
		EnemyBase,
		DecorShop,
		Bridge
	}
	private const int DefaultSpawnAhead = 2;
	private const int SpawnAheadInGame = 1;
	[SerializeField]
	private LevelGenerator _generatorLink;
	[SerializeField]
	[Space]
	private List<EnemyBase> _basesLinks;
	[SerializeField]
	private List<DecorShop> _decorShops;
	[SerializeField]
	[Space]
	private List<LevelFlow> predefFlow;
	[SerializeField]
	private List<LevelFlow> randomFlow;
	private List<LevelFlow> predefFlowConfig;
	private List<LevelFlow> randomfFlowConfig;
	private List<LevelFlow> roundStepLevels = new List<LevelFlow>();
	private Coroutine waitForGenerator;
	private int BonusLevelEvery;
	private int BossLevelEvery;
	private List<int> boosterCarLevels;
	private List<int> decorShopLevels;
	private Coroutine perfectDelay;
	public static event Action OnLevelStart;
	public static event Action<PerfectType> OnPerfect;
	private LevelGenerator CurrentGenerator { get; set; }
	private List<LevelFlow> PredefFlowConfig => predefFlowConfig;
	private List<LevelFlow> RandomFlowConfig => randomfFlowConfig;
	public bool IsCarSpawned { get; private set; }
	public bool IsLevelStarted { get; private set; }
	public LevelConfig CurrentLevelConfig { get; private set; }
	public int LevelsPerWorld => predefFlow.Count + CurrentLevelConfig.levelConfig.flowLength;
	private List<int> BoosterCarLevels => CurrentLevelConfig.boosterCarLevels;
	private List<int> DecorShopLevels => CurrentLevelConfig.decorShopLevels;
	private void Awake()
	{
		ApplicationManager.OnConfigLoaded += CreateGenerator;
		ApplicationManager.OnNextLevel += delegate
		{
			ChangeSpawnAhead(inGame: false);
		};
	}
	private void Start()
	{
		IsCarSpawned = false;
		IsLevelStarted = false;
	}
	private void CreateGenerator()
	{
		predefFlowConfig = new List<LevelFlow>();
		LevelFlow[] array = predefFlow.ToArray();
		foreach (LevelFlow levelFlow in array)
		{
			LevelFlow levelFlow2 = Object.Instantiate(levelFlow, base.transform);
			predefFlowConfig.Add(levelFlow2);
		}
		DebugLogger.Green($"Instantiate {predefFlowConfig.Count} predef worlds");
		randomfFlowConfig = new List<LevelFlow>();
		LevelFlow[] array2 = randomFlow.ToArray();
		foreach (LevelFlow levelFlow3 in array2)
		{
			LevelFlow levelFlow4 = Object.Instantiate(levelFlow3, base.transform);
			randomfFlowConfig.Add(levelFlow4);
		}
		DebugLogger.Green($"Instantiate {randomfFlowConfig.Count} random worlds");
		CurrentGenerator = Object.Instantiate(_generatorLink, base.transform);
		CurrentGenerator.type = LevelGenerator.SpawnOrigin.Trigger;
		CurrentLevelConfig = CurrentGenerator.generateHolder.getGenerator.levelConfig.levelConfig;
		UnityEngine.Debug.Log("<color=cyan>LM. Create generator in generetor type is</color> " + CurrentGenerator.type);
		bool forUi = PlayerPrefs.GetInt("offline_check", -1) != 0;
		StopWaitGeneratorCoroutine();
		waitForGenerator = StartCoroutine(GeneratorWait(CurrentGenerator.ShowGenerator, forUi));
	}
	public bool IsBoosterLevel(int index)
	{
		return false;
	}
	private void StopWaitGeneratorCoroutine()
	{
		if (waitForGenerator != null)
		{
			StopCoroutine(waitForGenerator);
			waitForGenerator = null;
		}
	}
	private IEnumerator GeneratorWait(Action onGeneratorReady, bool onStart = true)
	{
		CurrentGenerator.playerLink.StopAndReset();
		CurrentGenerator.playerLink.GetComponentInParent<PlayerHolder>().ActivatePlayerHolder(activate: false);
		yield return new WaitForSeconds(2f);
		CurrentGenerator.playerLink.GetComponentInParent<PlayerHolder>().ActivatePlayerHolder(activate: true);
		if (CurrentGenerator.playerLink.motion.trackPosition <= 0.0)
		{
			float forward = CurrentGenerator.playerLink.motion.forward;
			CurrentGenerator.playerLink.motion.ResetVelocityAndDirection(Trace.Direction.Forward);
			CurrentGenerator.playerLink.motion.forward = forward;
			CurrentGenerator.playerLink.motion.forwardSpeed = 0f;
		}
		while (!CurrentGenerator.isReady)
		{
			yield return null;
		}
		StopWaitGeneratorCoroutine();
		if (onStart)
		{
			if (ApplicationManager.IsTutorialCompleted)
			{
				CoroutineHelper.LateCall(this, delegate
				{
					string version = GameAnalyticsSDK.GameAnalytics.SDK_VERSION;
					AnalyticsHelper.LevelStart(version, ApplicationManager.ABConfigVersion, ApplicationManager.CurrentRound, ApplicationManager.WatchedInterstitialsCount);
				}, 0.1f);
			}
			UnityEngine.Debug.Log("LevelManager start level");
			LevelStart();
		}
		if (onGeneratorReady != null)
		{
			onGeneratorReady();
		}
	}
	public List<ProgressHelper> GetUiFlowProgress(bool onFinish)
	{
		if (onFinish)
		{
			return null;
		}
		List<ProgressHelper> list = new List<ProgressHelper>();
		LevelFlow[] array = predefFlow.ToArray();
		foreach (LevelFlow levelFlow in array)
		{
			list.Add(new ProgressHelper(levelFlow));
		}
		list.Add(new ProgressHelper(ApplicationManager.Instance.Config.uiConfig.label));
		if (roundStepLevels.Count == 0)
		{
			return list;
		}
		LevelFlow levelFlow2 = roundStepLevels[ApplicationManager.CurrentPlayerWorldLevelStep];
		LevelFlow[] array2 = levelFlow2.GetPrefabFlow().ToArray();
		foreach (LevelFlow levelFlow3 in array2)
		{
			list.Add(new ProgressHelper(levelFlow3));
		}
		return list;
	}
	public int GetCurrentWorld(bool forUi)
	{
		if (forUi)
		{
			LevelFlow currentLevelFlow = ApplicationManager.Instance.CurrentLevelFlow;
			int result = Mathf.Clamp(ApplicationManager.Instance.RoundsList.IndexOf(currentLevelFlow) + 1, 1, int.MaxValue);
			if (currentLevelFlow != null)
			{
				return result;
			}
			return -1;
		}
		return ApplicationManager.CurrentPlayedWorld;
	}
	public int GetCurrentWorldLevel(bool forUi)
	{
		if (forUi)
		{
			return ApplicationManager.Instance.CurrentLevelInRoundFlow + 1;
		}
		return ApplicationManager.CurrentPlayerWorldLevelStep;
	}
	public int LevelAfterRestart()
	{
		int num = 1;
		int num2 = Mathf.RoundToInt((float)CurrentLevelConfig.progressPerLevel / (float)CurrentLevelConfig.levelsBeforeYellow);
		int num3 = Mathf.RoundToInt((float)CurrentLevelConfig.progressPerLevel / (float)CurrentLevelConfig.levelsBeforeRed);
		int count = PredefFlowConfig.Count;
		for (int i = 0; i < count; i++)
		{
			if (ApplicationManager.CurrentPlayedWorld == i)
			{
				return num;
			}
			num += PredefFlowConfig[i].Lenght;
		}
		for (int j = 0; j < RandomFlowConfig.Count + 1; j++)
		{
			int num4 = 0;
			for (int k = 0; k < RandomFlowConfig.Count; k++)
			{
				if (ApplicationManager.CurrentPlayedWorld - count == j)
				{
					if (num4 == ApplicationManager.CurrentPlayerWorldLevelStep)
					{
						break;
					}
					num += randomFlow[k].Lenght;
					num4++;
					if (num4 < CurrentLevelConfig.levelsBeforeYellow)
					{
						continue;
					}
					if (ApplicationManager.CurrentProgress < num2)
					{
						continue;
					}
					num += CurrentLevelConfig.addYellowRoads;
					num4 += CurrentLevelConfig.addYellowRoads;
					if (num4 < CurrentLevelConfig.levelsBeforeRed)
					{
						continue;
					}
					if (ApplicationManager.CurrentProgress >= num3)
					{
						num += CurrentLevelConfig.addRedRoads;
						num4 += CurrentLevelConfig.addRedRoads;
					}
					else if (ApplicationManager.CurrentProgress >= num2)
					{
						num += CurrentLevelConfig.addYellowRoads;
						num4 += CurrentLevelConfig.addYellowRoads;
					}
				}
				else
				{
					num4 += randomFlow[k].Lenght;
					num += randomFlow[k].Lenght;
					if (num4 < CurrentLevelConfig.levelsBeforeYellow)
					{
						continue;
					}
					if (ApplicationManager.CurrentProgress < num2)
					{
						continue;
					}
					num += CurrentLevelConfig.addYellowRoads;
					num4 += CurrentLevelConfig.addYellowRoads;
					if (num4 < CurrentLevelConfig.levelsBeforeRed)
					{
						continue;
					}
					if (ApplicationManager.CurrentProgress >= num3)
					{
						num += CurrentLevelConfig.addRedRoads;
						num4 += CurrentLevelConfig.addRedRoads;
					}
					else if (ApplicationManager.CurrentProgress >= num2)
					{
						num += CurrentLevelConfig.addYellowRoads;
						num4 += CurrentLevelConfig.addYellowRoads;
					}
				}
			}
			if (ApplicationManager.CurrentPlayedWorld - count == j)
			{
				return num;
			}
		}
		return num;
	}
	private LevelFlow GetFlowForCurrentLevel()
	{
		LevelFlow levelFlow = null;
		if (roundStepLevels.Count > 0)
		{
			return roundStepLevels[0];
		}
		int count = predefFlow.Count;
		if (ApplicationManager.Instance.CurrentLevel <= count)
		{
			return predefFlowConfig[ApplicationManager.Instance.CurrentLevel - 1];
		}
		for (int i = 0; i < randomFlow.Count + 1; i++)
		{
			if (ApplicationManager.CurrentPlayedWorld - count == i)
			{
				if (ApplicationManager.CurrentProgress == 0)
				{
					int index = UnityEngine.Random.Range(0, randomFlow.Count);
					levelFlow = RandomFlowConfig[index];
					int lenght = levelFlow.Lenght;
					roundStepLevels.Add(levelFlow);
					int num = 0;
					for (int j = 0; j < lenght; j++)
					{
						if (j >= lenght)
						{
							continue;
						}
						levelFlow = RandomFlowConfig[index];
						if (j >= levelFlow.Lenght)
						{
							continue;
						}
						roundStepLevels.Add(levelFlow);
						int num2 = num + 1;
						num = num2;
						if (num2 >= CurrentLevelConfig.levelsBeforeYellow)
						{
							if (ApplicationManager.CurrentProgress < CurrentLevelConfig.yellowRoadStrat)
							{
								continue;
							}
							int addYellowRoads = CurrentLevelConfig.addYellowRoads;
							roundStepLevels[^1].AddPartsAndLinning(addYellowRoads, 0);
							num2 = num + addYellowRoads;
							num = num2;
							if (num2 >= CurrentLevelConfig.levelsBeforeRed && ApplicationManager.CurrentProgress >= CurrentLevelConfig.redRoadStrat)
							{
								int addRedRoads = CurrentLevelConfig.addRedRoads;
								roundStepLevels[^1].AddPartsAndLinning(0, addRedRoads);
							}
						}
						else
						{
							roundStepLevels[^1].AddPartsAndLinning(0, 0);
						}
					}
				}
				levelFlow = ((ApplicationManager.CurrentPlayedWorld != ApplicationManager.Instance.CurrentLevel - 1) ? roundStepLevels[ApplicationManager.CurrentPlayerWorldLevelStep] : randomFlow[ApplicationManager.Instance.RoundsList.IndexOf(randomFlow[0])]);
				break;
			}
		}
		if (levelFlow == null)
		{
			int index2 = UnityEngine.Random.Range(0, randomFlow.Count);
			levelFlow = RandomFlowConfig[index2];
			roundStepLevels.Add(levelFlow);
			int lenght2 = levelFlow.Lenght;
			int num3 = 0;
			for (int k = 0; k < lenght2; k++)
			{
				if (k >= lenght2)
				{
					continue;
				}
				levelFlow = RandomFlowConfig[index2];
				if (k >= levelFlow.Lenght)
				{
					continue;
				}
				roundStepLevels.Add(levelFlow);
				int num4 = num3 + 1;
				num3 = num4;
				if (num4 >= CurrentLevelConfig.levelsBeforeYellow)
				{
					if (ApplicationManager.CurrentProgress < CurrentLevelConfig.yellowRoadStrat)
					{
						continue;
					}
					int addYellowRoads2 = CurrentLevelConfig.addYellowRoads;
					roundStepLevels[^1].AddPartsAndLinning(addYellowRoads2, 0);
					num4 = num3 + addYellowRoads2;
					num3 = num4;
					if (num4 >= CurrentLevelConfig.levelsBeforeRed && ApplicationManager.CurrentProgress >= CurrentLevelConfig.redRoadStrat)
					{
						int addRedRoads2 = CurrentLevelConfig.addRedRoads;
						roundStepLevels[^1].AddPartsAndLinning(0, addRedRoads2);
					}
				}
				else
				{
					roundStepLevels[^1].AddPartsAndLinning(0, 0);
				}
			}
		}
		return levelFlow;
	}
	public void GenerateNextLevel(Action onGeneratorReady)
	{
		LevelFlow levelFlow = GetFlowForCurrentLevel();
		bool isFinish = (bool)levelFlow && levelFlow.IsFinishRound && !ApplicationManager.CurrentPlayedLastPrefabFlow;
		if (isFinish)
		{
			ChangeGeneratorSequence(SequenceName.Finish);
		}
		else
		{
			ChangeGeneratorSequence(SequenceName.Level);
		}
		ChangeSpawnAhead(inGame: false);
		CurrentGenerator.Link(levelFlow, 0);
		CurrentGenerator.playerLink.lateMotion.pathGenerator = CurrentGenerator.generateHolder.getGenerator;
		CurrentGenerator.playerLink.motion.pathGenerator = CurrentGenerator.generateHolder.getGenerator;
		IsCarSpawned = false;
		IsLevelStarted = false;
		CurrentLevelConfig = levelFlow.levelConfig.levelConfig;
		StopWaitGeneratorCoroutine();
		waitForGenerator = StartCoroutine(GeneratorWait(onGeneratorReady));
	}
	public void LevelStart()
	{
		IsLevelStarted = true;
		IsCarSpawned = true;
		if (LevelManager.OnLevelStart != null)
		{
			LevelManager.OnLevelStart();
		}
		EventManager.OnLevelStart?.Invoke(0f, false);
		CoroutineHelper.LateCall(this, delegate
		{
			NewHaptic.buttons.MyOnValueChanged();
		}, 0.5f);
		if (PlayerPrefs.GetInt("offline_check", -1) == 0)
		{
			UnityEngine.Debug.Log("<color=grey>PlayerPrefs offline_check</color> " + PlayerPrefs.GetInt("offline_check", -1));
			base.gameObject.SetActive(value: true);
		}
	}
	public DecorShop GetRandomDecorShopLink()
	{
		return _decorShops[UnityEngine.Random.Range(0, _decorShops.Count)];
	}
	public EnemyBase GetRandomBaseLink()
	{
		return _basesLinks[0];
	}
	public void ChangeSpawnAhead(bool inGame)
	{
		int num = (inGame ? 1 : 2);
		CurrentGenerator.graph.spawnDistance = num;
	}
	public void ChangeGeneratorSequence(SequenceName nextSequence)
	{
		if (SequenceName.None != nextSequence)
		{
			ChangeSequenceTo(nextSequence);
		}
	}
	private void ChangeSequenceTo(SequenceName seqName)
	{
		foreach (Transform item in CurrentGenerator.transform)
		{
			Transform current = item;
			if (current == null)
			{
				continue;
			}
			switch (seqName)
			{
			case SequenceName.Finish:
			{
				bool activeInHierarchy2 = current.transform.name.Equals(nameof(SequenceName.Finish));
				current.gameObject.SetActive(activeInHierarchy2);
				break;
			}
			case SequenceName.Level:
			{
				bool activeInHierarchy = current.transform.name.Equals(nameof(SequenceName.Level));
				current.gameObject.SetActive(activeInHierarchy);
				break;
			}
			case SequenceName.EnemyBase:
				current.gameObject.SetActive(!current.transform.name.Equals(nameof(SequenceName.Level)));
				break;
			case SequenceName.DecorShop:
				current.gameObject.SetActive(!current.transform.name.Equals(nameof(SequenceName.Level)));
				break;
			case SequenceName.Bridge:
			case SequenceName.None:
				break;
			}
		}
	}
	public void CheckCurrentEnemyCar(bool afterBase = false)
	{
		if (IsCarSpawned)
		{
			int index = 0;
			if (CurrentLevelConfig.enemies.Count > 1)
			{
				index = UnityEngine.Random.Range(0, CurrentLevelConfig.enemies.Count);
			}
			Debug.Log($"- Set up enemy <color=yellow>level mod {index}, after base: {afterBase}</color>");
			CurrentLevelConfig.enemies[index].Setup();
		}
	}
	private void EnemyCarDestroyed(bool afterBase = false)
	{
		if (afterBase)
		{
			return;
		}
		IsCarSpawned = false;
		if (ApplicationManager.Instance.CurrentLevel > PredefFlowConfig.Count)
		{
			CheckPerfect();
		}
	}
	private IEnumerator WaitForPerfect(Action onComplete)
	{
		yield return new WaitForSeconds(0.5f);
		if (onComplete != null)
		{
			onComplete();
		}
	}
	private void CheckPerfect()
	{
	}
	public void DisplayPerfect(PerfectType type)
	{
		if (LevelManager.OnPerfect != null)
		{
			LevelManager.OnPerfect(type);
		}
	}
	[SerializeField]
	private GameObject restartLevelButton;
	public void SetRestartLevelButtonVisibility(bool visible)
	{
		restartLevelButton.SetActive(visible);
	}
}
