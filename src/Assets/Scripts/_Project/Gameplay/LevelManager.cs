/*
 * Singleton that builds the level generator and picks which level flow it lays out next. When the
 * config loads, CreateGenerator clones the predefined and random flow prefabs and the generator
 * under this transform. It then starts GeneratorWait, which holds the player briefly, waits for
 * the generator and optionally starts the level. GenerateNextLevel gets a flow from
 * GetFlowForCurrentLevel, switches the generator's child sequences, links the flow and restarts
 * that wait. The shared roundStepLevels list holds the random round once it is built, and
 * GetUiFlowProgress and GetFlowForCurrentLevel both read it. Each new wait coroutine first stops
 * the previous one, so only one drives the generator at a time.
 */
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
	/// <summary>
	/// Matched by name against the generator's child objects in ChangeSequenceTo; None leaves them
	/// unchanged.
	/// </summary>
	public enum SequenceName
	{
		None,
		Level,
		Finish,
		EnemyBase,
		DecorShop,
		Bridge
	}
	/// <summary>
	/// Values written to the generator graph's spawnDistance: 2 between levels, 1 once
	/// ChangeSpawnAhead(true) is called in play.
	/// </summary>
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
	/// <summary>
	/// Clones made in CreateGenerator, so AddPartsAndLinning calls change these copies and not the
	/// serialized prefabs.
	/// </summary>
	private List<LevelFlow> predefFlowConfig;
	private List<LevelFlow> randomFlowConfig;
	/// <summary>
	/// Holds the chosen random flow clone, added once more for each of its levels, so every entry
	/// is the same instance. It is indexed by CurrentPlayerWorldLevelStep, and once it is non-empty
	/// GetFlowForCurrentLevel returns its first entry.
	/// </summary>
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
	private List<LevelFlow> RandomFlowConfig => randomFlowConfig;
	public bool IsCarSpawned { get; private set; }
	public bool IsLevelStarted { get; private set; }
	public LevelConfig CurrentLevelConfig { get; private set; }
	/// <summary>
	/// Needs CurrentLevelConfig to be set by CreateGenerator first; e.g. 3 predefined flows and
	/// flowLength 5 give 8.
	/// </summary>
	public int LevelsPerWorld => predefFlow.Count + CurrentLevelConfig.levelConfig.flowLength;
	private List<int> BoosterCarLevels => CurrentLevelConfig.boosterCarLevels;
	private List<int> DecorShopLevels => CurrentLevelConfig.decorShopLevels;
	/// <summary>
	/// The config must load before any generator exists. Every next-level event puts the spawn
	/// distance back to its between-levels value.
	/// </summary>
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
	/// <summary>
	/// The flows are cloned before the generator, and CurrentLevelConfig is read from the new
	/// generator's path generator.
	/// </summary>
	private void CreateGenerator()
	{
		predefFlowConfig = new List<LevelFlow>();
		foreach (LevelFlow flow in predefFlow.ToArray())
		{
			predefFlowConfig.Add(Object.Instantiate(flow, base.transform));
		}
		DebugLogger.Green($"Instantiate {predefFlowConfig.Count} predef worlds");
		randomFlowConfig = new List<LevelFlow>();
		foreach (LevelFlow flow in randomFlow.ToArray())
		{
			randomFlowConfig.Add(Object.Instantiate(flow, base.transform));
		}
		DebugLogger.Green($"Instantiate {randomFlowConfig.Count} random worlds");
		CurrentGenerator = Object.Instantiate(_generatorLink, base.transform);
		CurrentGenerator.type = LevelGenerator.SpawnOrigin.Trigger;
		CurrentLevelConfig = CurrentGenerator.generateHolder.getGenerator.levelConfig.levelConfig;
		UnityEngine.Debug.Log("<color=cyan>LM. Create generator in generetor type is</color> " + CurrentGenerator.type);
		// A missing key reads as -1, so the level starts unless offline_check was stored as 0.
		bool startLevel = PlayerPrefs.GetInt("offline_check", -1) != 0;
		// Stops any earlier wait so two coroutines never drive the same generator.
		StopWaitGeneratorCoroutine();
		waitForGenerator = StartCoroutine(GeneratorWait(CurrentGenerator.ShowGenerator, startLevel));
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
	/// <summary>
	/// Resets and hides the player holder for 2 seconds, then shows it again. It then polls isReady
	/// once per frame before optionally starting the level and invoking the callback.
	/// </summary>
	private IEnumerator GeneratorWait(Action onGeneratorReady, bool startLevel = true)
	{
		CurrentGenerator.playerLink.StopAndReset();
		CurrentGenerator.playerLink.GetComponentInParent<PlayerHolder>().ActivatePlayerHolder(activate: false);
		yield return new WaitForSeconds(2f);
		CurrentGenerator.playerLink.GetComponentInParent<PlayerHolder>().ActivatePlayerHolder(activate: true);
		// At or before the track start, velocity and direction are reset. The old forward value is
		// saved and written back, and forward speed is zeroed, so the player stands still facing
		// the same way.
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
		if (startLevel)
		{
			if (ApplicationManager.IsTutorialCompleted)
			{
				// Analytics fire 0.1s later and only after the tutorial; LevelStart itself runs at
				// once.
				CoroutineHelper.LateCall(this, delegate
				{
					string version = GameAnalyticsSDK.GameAnalytics.SDK_VERSION;
					AnalyticsHelper.LevelStart(version, ApplicationManager.ABConfigVersion, ApplicationManager.CurrentRound, ApplicationManager.WatchedInterstitialsCount);
				}, 0.1f);
			}
			UnityEngine.Debug.Log("LevelManager start level");
			LevelStart();
		}
		// When startLevel is true, this callback runs after LevelStart.
		if (onGeneratorReady != null)
		{
			onGeneratorReady();
		}
	}
	/// <summary>
	/// Returns null on finish. Otherwise it returns one entry per predefined prefab, then a label
	/// entry from uiConfig, then, if a round exists, one entry per prefab of the current step's
	/// flow. For example, 2 predefined flows plus a step flow with 3 prefabs give 6 entries.
	/// </summary>
	public List<ProgressHelper> GetUiFlowProgress(bool onFinish)
	{
		if (onFinish)
		{
			return null;
		}
		List<ProgressHelper> progress = new List<ProgressHelper>();
		foreach (LevelFlow flow in predefFlow.ToArray())
		{
			progress.Add(new ProgressHelper(flow));
		}
		progress.Add(new ProgressHelper(ApplicationManager.Instance.Config.uiConfig.label));
		if (roundStepLevels.Count == 0)
		{
			return progress;
		}
		// CurrentPlayerWorldLevelStep must be below roundStepLevels.Count.
		LevelFlow stepFlow = roundStepLevels[ApplicationManager.CurrentPlayerWorldLevelStep];
		foreach (LevelFlow prefabFlow in stepFlow.GetPrefabFlow().ToArray())
		{
			progress.Add(new ProgressHelper(prefabFlow));
		}
		return progress;
	}
	public int GetCurrentWorld(bool forUi)
	{
		if (forUi)
		{
			LevelFlow currentLevelFlow = ApplicationManager.Instance.CurrentLevelFlow;
			// IndexOf returns -1 for a flow not in RoundsList, which gives 0 and is clamped to 1.
			// A null current flow gives -1 instead.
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
			// The UI shows 1-based levels; the other branch returns the raw step.
			return ApplicationManager.Instance.CurrentLevelInRoundFlow + 1;
		}
		return ApplicationManager.CurrentPlayerWorldLevelStep;
	}
	/// <summary>
	/// Works out the 1-based overall level number for the current world and step. It adds up
	/// predefined world lengths, then random flow lengths plus the yellow and red extra roads that
	/// progress unlocks.
	/// </summary>
	public int LevelAfterRestart()
	{
		int level = 1;
		// The cast makes this float division: progressPerLevel 100 with levelsBeforeYellow 3 gives
		// 33.33, rounded to 33.
		int yellowProgress = Mathf.RoundToInt((float)CurrentLevelConfig.progressPerLevel / CurrentLevelConfig.levelsBeforeYellow);
		int redProgress = Mathf.RoundToInt((float)CurrentLevelConfig.progressPerLevel / CurrentLevelConfig.levelsBeforeRed);
		int predefCount = PredefFlowConfig.Count;
		for (int i = 0; i < predefCount; i++)
		{
			// E.g. predefined lengths 3 and 4 with CurrentPlayedWorld 1 return 1 + 3 = 4.
			if (ApplicationManager.CurrentPlayedWorld == i)
			{
				return level;
			}
			level += PredefFlowConfig[i].Lenght;
		}
		for (int j = 0; j < RandomFlowConfig.Count + 1; j++)
		{
			int roundLevels = 0;
			for (int k = 0; k < RandomFlowConfig.Count; k++)
			{
				// In the current world, counting stops when the counted levels reach the player's
				// step. With step 0 it stops at once, so the result is 1 plus all predefined
				// lengths.
				if (ApplicationManager.CurrentPlayedWorld - predefCount == j)
				{
					if (roundLevels == ApplicationManager.CurrentPlayerWorldLevelStep)
					{
						break;
					}
					level += randomFlow[k].Lenght;
					roundLevels++;
					// Yellow extras need levelsBeforeYellow counted levels and progress at or
					// above yellowProgress. Past levelsBeforeRed, red extras are added if progress
					// reaches redProgress, otherwise yellow extras again.
					if (roundLevels < CurrentLevelConfig.levelsBeforeYellow)
					{
						continue;
					}
					if (ApplicationManager.CurrentProgress < yellowProgress)
					{
						continue;
					}
					level += CurrentLevelConfig.addYellowRoads;
					roundLevels += CurrentLevelConfig.addYellowRoads;
					if (roundLevels < CurrentLevelConfig.levelsBeforeRed)
					{
						continue;
					}
					if (ApplicationManager.CurrentProgress >= redProgress)
					{
						level += CurrentLevelConfig.addRedRoads;
						roundLevels += CurrentLevelConfig.addRedRoads;
					}
					else if (ApplicationManager.CurrentProgress >= yellowProgress)
					{
						level += CurrentLevelConfig.addYellowRoads;
						roundLevels += CurrentLevelConfig.addYellowRoads;
					}
				}
				else
				{
					// Worlds other than the current one count their full flow lengths, with no
					// step limit.
					roundLevels += randomFlow[k].Lenght;
					level += randomFlow[k].Lenght;
					if (roundLevels < CurrentLevelConfig.levelsBeforeYellow)
					{
						continue;
					}
					if (ApplicationManager.CurrentProgress < yellowProgress)
					{
						continue;
					}
					level += CurrentLevelConfig.addYellowRoads;
					roundLevels += CurrentLevelConfig.addYellowRoads;
					if (roundLevels < CurrentLevelConfig.levelsBeforeRed)
					{
						continue;
					}
					if (ApplicationManager.CurrentProgress >= redProgress)
					{
						level += CurrentLevelConfig.addRedRoads;
						roundLevels += CurrentLevelConfig.addRedRoads;
					}
					else if (ApplicationManager.CurrentProgress >= yellowProgress)
					{
						level += CurrentLevelConfig.addYellowRoads;
						roundLevels += CurrentLevelConfig.addYellowRoads;
					}
				}
			}
			// Returns as soon as the current world's index is reached; otherwise later worlds keep
			// adding to level.
			if (ApplicationManager.CurrentPlayedWorld - predefCount == j)
			{
				return level;
			}
		}
		return level;
	}
	/// <summary>
	/// Chooses the flow to build, in this order: the first entry of an existing round; the
	/// predefined clone for a 1-based CurrentLevel (level 2 gives predefFlowConfig[1]); the current
	/// random world's round; and otherwise a freshly built round.
	/// </summary>
	private LevelFlow GetFlowForCurrentLevel()
	{
		LevelFlow levelFlow = null;
		if (roundStepLevels.Count > 0)
		{
			return roundStepLevels[0];
		}
		int predefCount = predefFlow.Count;
		if (ApplicationManager.Instance.CurrentLevel <= predefCount)
		{
			return predefFlowConfig[ApplicationManager.Instance.CurrentLevel - 1];
		}
		for (int i = 0; i < randomFlow.Count + 1; i++)
		{
			if (ApplicationManager.CurrentPlayedWorld - predefCount == i)
			{
				// The round is built only at progress 0, from one randomly chosen clone.
				if (ApplicationManager.CurrentProgress == 0)
				{
					int index = UnityEngine.Random.Range(0, randomFlow.Count);
					levelFlow = RandomFlowConfig[index];
					int flowLength = levelFlow.Lenght;
					roundStepLevels.Add(levelFlow);
					int roundLevels = 0;
					for (int j = 0; j < flowLength; j++)
					{
						if (j >= flowLength)
						{
							continue;
						}
						levelFlow = RandomFlowConfig[index];
						if (j >= levelFlow.Lenght)
						{
							continue;
						}
						roundStepLevels.Add(levelFlow);
						roundLevels++;
						// E.g. with levelsBeforeYellow 3 and addYellowRoads 2, the first two
						// levels get (0, 0). The third adds 2 yellow parts if progress reaches
						// yellowRoadStrat, raising roundLevels to 5 before the red check against
						// levelsBeforeRed and redRoadStrat.
						if (roundLevels >= CurrentLevelConfig.levelsBeforeYellow)
						{
							if (ApplicationManager.CurrentProgress < CurrentLevelConfig.yellowRoadStrat)
							{
								continue;
							}
							int addYellowRoads = CurrentLevelConfig.addYellowRoads;
							roundStepLevels[^1].AddPartsAndLinning(addYellowRoads, 0);
							roundLevels += addYellowRoads;
							if (roundLevels >= CurrentLevelConfig.levelsBeforeRed && ApplicationManager.CurrentProgress >= CurrentLevelConfig.redRoadStrat)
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
				// When the played world differs from CurrentLevel - 1, the current step's round
				// entry is used. Otherwise it takes the randomFlow prefab at the index RoundsList
				// reports for randomFlow[0].
				levelFlow = ((ApplicationManager.CurrentPlayedWorld != ApplicationManager.Instance.CurrentLevel - 1) ? roundStepLevels[ApplicationManager.CurrentPlayerWorldLevelStep] : randomFlow[ApplicationManager.Instance.RoundsList.IndexOf(randomFlow[0])]);
				break;
			}
		}
		// Reached only when no random world index matched CurrentPlayedWorld. It builds a round
		// the same way and returns the chosen clone.
		if (levelFlow == null)
		{
			int index = UnityEngine.Random.Range(0, randomFlow.Count);
			levelFlow = RandomFlowConfig[index];
			roundStepLevels.Add(levelFlow);
			int flowLength = levelFlow.Lenght;
			int roundLevels = 0;
			for (int k = 0; k < flowLength; k++)
			{
				if (k >= flowLength)
				{
					continue;
				}
				levelFlow = RandomFlowConfig[index];
				if (k >= levelFlow.Lenght)
				{
					continue;
				}
				roundStepLevels.Add(levelFlow);
				roundLevels++;
				if (roundLevels >= CurrentLevelConfig.levelsBeforeYellow)
				{
					if (ApplicationManager.CurrentProgress < CurrentLevelConfig.yellowRoadStrat)
					{
						continue;
					}
					int addYellowRoads = CurrentLevelConfig.addYellowRoads;
					roundStepLevels[^1].AddPartsAndLinning(addYellowRoads, 0);
					roundLevels += addYellowRoads;
					if (roundLevels >= CurrentLevelConfig.levelsBeforeRed && ApplicationManager.CurrentProgress >= CurrentLevelConfig.redRoadStrat)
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
		return levelFlow;
	}
	/// <summary>
	/// Switches the sequence and resets the spawn distance before linking the flow. It then points
	/// both player motions at the generator's path generator, clears the level flags and takes the
	/// new flow's config. The wait restarts with startLevel left at its default of true.
	/// </summary>
	public void GenerateNextLevel(Action onGeneratorReady)
	{
		LevelFlow levelFlow = GetFlowForCurrentLevel();
		// The bool cast is Unity's existence check on the flow object. The finish sequence is used
		// only for a finish round when the last prefab flow has not been played.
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
	/// <summary>
	/// Marks the level started with a car spawned, then raises both start events. The haptic button
	/// state is refreshed 0.5s later.
	/// </summary>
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
		// When offline_check is stored as 0, this object is switched active.
		if (PlayerPrefs.GetInt("offline_check", -1) == 0)
		{
			UnityEngine.Debug.Log("<color=grey>PlayerPrefs offline_check</color> " + PlayerPrefs.GetInt("offline_check", -1));
			base.gameObject.SetActive(value: true);
		}
	}
	public DecorShop GetRandomDecorShopLink()
	{
		// Random.Range excludes its upper bound, so any shop can be picked. An empty list gives
		// index 0 and the lookup throws.
		return _decorShops[UnityEngine.Random.Range(0, _decorShops.Count)];
	}
	/// <summary>
	/// Returns the first base regardless of how many are listed, so the list needs at least one.
	/// </summary>
	public EnemyBase GetRandomBaseLink()
	{
		return _basesLinks[0];
	}
	public void ChangeSpawnAhead(bool inGame)
	{
		CurrentGenerator.graph.spawnDistance = inGame ? SpawnAheadInGame : DefaultSpawnAhead;
	}
	public void ChangeGeneratorSequence(SequenceName nextSequence)
	{
		if (SequenceName.None != nextSequence)
		{
			ChangeSequenceTo(nextSequence);
		}
	}
	/// <summary>
	/// Iterates the generator's direct children by exact name. Finish and Level show only the child
	/// with that name. EnemyBase and DecorShop show every child except "Level". Bridge and None
	/// change nothing.
	/// </summary>
	private void ChangeSequenceTo(SequenceName seqName)
	{
		foreach (Transform current in CurrentGenerator.transform)
		{
			if (current == null)
			{
				continue;
			}
			switch (seqName)
			{
			case SequenceName.Finish:
			{
				bool isFinishSequence = current.transform.name.Equals(nameof(SequenceName.Finish));
				current.gameObject.SetActive(isFinishSequence);
				break;
			}
			case SequenceName.Level:
			{
				bool isLevelSequence = current.transform.name.Equals(nameof(SequenceName.Level));
				current.gameObject.SetActive(isLevelSequence);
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
	/// <summary>
	/// Does nothing until a car is spawned. It picks a random enemy when there is more than one,
	/// else index 0, so an empty enemies list throws.
	/// </summary>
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
	/// <summary>
	/// Ignored after a base. Otherwise it clears the spawn flag and checks for perfect only past
	/// the predefined levels.
	/// </summary>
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
		// Waits half a second before invoking the callback, if one is given.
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
		// Raised only when there are subscribers.
		if (LevelManager.OnPerfect != null)
		{
			LevelManager.OnPerfect(type);
		}
	}
	/// <summary>
	/// Must be assigned in the inspector, since SetRestartLevelButtonVisibility uses it directly.
	/// </summary>
	[SerializeField]
	private GameObject restartLevelButton;
	public void SetRestartLevelButtonVisibility(bool visible)
	{
		restartLevelButton.SetActive(visible);
	}
}
