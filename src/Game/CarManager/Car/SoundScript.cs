/*
 * Plays sound effects by index through SoundManager, with an optional minimum gap for each index.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundScript : MonoBehaviourSingleton<SoundScript>
{
	public Color text_green;
	public Color text_red;

	[SerializeField]
	private List<string> effects;

	private Dictionary<int, float> lastPlayTime = new Dictionary<int, float>();

	public void PlayEffect(int index, float minDelay = 0.0f)
	{
		float last;
		// Example: minDelay 0.5, last play at 1.0 and a call at 1.2 returns early and keeps 1.0 as
		// the last time.
		if (lastPlayTime.TryGetValue(index, out last) && Time.time - last < minDelay)
			return;

		lastPlayTime[index] = Time.time;
		SoundManager.Instance.PlaySound(effects[index], true);
	}
}
