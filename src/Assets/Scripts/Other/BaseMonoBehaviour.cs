using UnityEngine;

/// <summary>
/// Самый базовый класс монобех, который перекрывает вопросы с трансформами и ректами
/// </summary>
public class BaseMonoBehaviour : MonoBehaviour
{
	#region Константы

	private Transform cachedTransform;

	public Transform CachedTransform
	{
		get { return cachedTransform ?? (cachedTransform = transform); }
	}

	private RectTransform cachedRectTransform;

	public RectTransform CachedRectTransform
	{
		get { return cachedRectTransform ?? (cachedRectTransform = transform as RectTransform); }
	}

	#endregion
}
