/*
 * Gameplay panel exposing its game field component, set in the inspector.
 */
using UnityEngine;

public class GameplayPanel : BaseMonoBehaviour
{
	[SerializeField] private PanelField gameField;

	public PanelField Field => gameField;
}
