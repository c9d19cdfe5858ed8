/*
 * Singleton holding the vibration on and off sprites set in the Inspector; Standart returns the
 * same Instance.
 */
using UnityEngine;

/// <summary>
/// Общие спрайты интерфейса
/// </summary>
public class UIHelpers : MonoBehaviourSingleton<UIHelpers>
{
	[SerializeField] private Sprite vibroOn;
	[SerializeField] private Sprite vibroOff;

	public static UIHelpers Standart => Instance;

	public Sprite VibroOn => vibroOn;
	public Sprite VibroOff => vibroOff;
}
