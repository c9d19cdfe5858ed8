/*
 * Component pairing a level config with the number of steps in a flow.
 */
using UnityEngine;

public class LevelFlowConfig : MonoBehaviour
{
	public LevelConfig levelConfig;
	public int flowLength;
}
