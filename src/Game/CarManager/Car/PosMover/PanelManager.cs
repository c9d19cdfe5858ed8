/*
 * Singleton giving access to the gameplay and level end panels set in the inspector.
 */
using UnityEngine;

public class PanelManager : MonoBehaviourSingleton<PanelManager>
{
	[SerializeField] private GameplayPanel gameplay;
	[SerializeField] private LevelEndPanel levelEnd;

	public GameplayPanel Gameplay => gameplay;
	public LevelEndPanel LevelEnd => levelEnd;
}
