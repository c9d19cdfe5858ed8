/*
 * Logs a message to the Unity console inside green rich-text color tags.
 */
using UnityEngine;

public static class DebugLogger
{
	public static void Green(string message)
	{
		Debug.Log("<color=green>" + message + "</color>");
	}
}
