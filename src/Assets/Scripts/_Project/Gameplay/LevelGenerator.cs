/*
 * Spawns road segments from a linked LevelFlow under the first active child, or under itself if no
 * child is active. Start, when nothing is running yet, or Link starts the Generate coroutine.
 * Generate destroys earlier segments, waits one frame, then instantiates parts from startIndex on,
 * at most graph.spawnDistance of them. isReady is false while Generate runs. Link stops any
 * earlier run first, so only one generation is in progress.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Dreamteck.Forever
{
	public class LevelGenerator : MonoBehaviour
	{
		public enum SpawnOrigin
		{
			Start,
			Trigger
		}
		[Serializable]
		public class Graph
		{
			public int spawnDistance = 2;
		}
		[Serializable]
		public class GenerateHolder
		{
			public LevelFlow getGenerator;
		}
		public SpawnOrigin type;
		public Runner playerLink;
		public Graph graph = new Graph();
		public GenerateHolder generateHolder = new GenerateHolder();
		private int startIndex;
		private bool shown;
		private Coroutine generation;
		private readonly List<LevelSegment> segments = new List<LevelSegment>();
		public bool isReady { get; private set; }
		private void Start()
		{
			if (generation == null)
			{
				generation = StartCoroutine(Generate());
			}
		}
		public void Link(LevelFlow flow, int index)
		{
			generateHolder.getGenerator = flow;
			startIndex = index;
			if (generation != null)
			{
				StopCoroutine(generation);
			}
			generation = StartCoroutine(Generate());
		}
		public void ShowGenerator()
		{
			shown = true;
			foreach (LevelSegment segment in segments)
			{
				segment.gameObject.SetActive(true);
			}
		}
		private IEnumerator Generate()
		{
			isReady = false;
			foreach (LevelSegment segment in segments)
			{
				Destroy(segment.gameObject);
			}
			segments.Clear();
			// Waiting a frame lets the queued Destroy calls finish before new segments appear.
			yield return null;
			LevelFlow flow = generateHolder.getGenerator;
			if (flow != null)
			{
				Transform root = SequenceRoot();
				// Example: startIndex 3, spawnDistance 2 and 4 parts spawns only part 3, because
				// the flow ends first.
				for (int i = startIndex; i < flow.Lenght && i < startIndex + graph.spawnDistance; i++)
				{
					LevelSegment segment = Instantiate(flow.Parts[i], root);
					// Segments stay inactive until ShowGenerator has run; after that, new ones
					// spawn active.
					segment.gameObject.SetActive(shown);
					segments.Add(segment);
				}
			}
			isReady = true;
		}
		private Transform SequenceRoot()
		{
			// Returns the first child whose own active flag is set, ignoring whether its parents
			// are active.
			foreach (Transform child in transform)
			{
				if (child.gameObject.activeSelf)
				{
					return child;
				}
			}
			return transform;
		}
	}
}
