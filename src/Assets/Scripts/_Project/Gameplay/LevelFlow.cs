/*
 * Scene component describing one level flow: its type, a finish-round flag, nested prefab flows
 * and an ordered list of road segments that Lenght counts and generators instantiate.
 */
using System.Collections.Generic;
using Dreamteck.Forever;
using UnityEngine;

public class LevelFlow : MonoBehaviour
{
	[SerializeField]
	private LevelType type;
	[SerializeField]
	private bool isFinishRound;
	[SerializeField]
	private List<LevelFlow> prefabFlow;
	[SerializeField]
	private List<LevelSegment> parts;
	[SerializeField]
	private LevelSegment yellowRoad;
	[SerializeField]
	private LevelSegment redRoad;
	public LevelFlowConfig levelConfig;
	public LevelType Type => type;
	public bool IsFinishRound => isFinishRound;
	public int Lenght => parts.Count;
	public List<LevelSegment> Parts => parts;
	public List<LevelFlow> GetPrefabFlow()
	{
		return prefabFlow;
	}
	/// <summary>
	/// Appends in order: (2, 1) adds yellow, yellow, red; zero or negative counts add nothing.
	/// </summary>
	public void AddPartsAndLinning(int yellowRoads, int redRoads)
	{
		for (int i = 0; i < yellowRoads; i++)
		{
			parts.Add(yellowRoad);
		}
		for (int i = 0; i < redRoads; i++)
		{
			parts.Add(redRoad);
		}
	}
}
