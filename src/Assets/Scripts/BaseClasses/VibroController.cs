/*
 * Toggles vibration and allows haptics only while it is on. IsVibroOn wraps Configs.IsVibroOn, so
 * the toggle button, the icon and the static PlayVibro all share that single value. CheckIcon runs
 * on enable and after each toggle, setting the sprite and showing disableRoot only while vibration
 * is on.
 */
using MoreMountains.NiceVibrations;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Просто обработка вибраций и некоторое управление им извне
/// </summary>
public class VibroController : BaseMonoBehaviour {
	[SerializeField] private RectTransform disableRoot;
	[SerializeField] private Image _image;

	public static bool IsVibroOn {
		get { return Configs.IsVibroOn; }
		set { Configs.IsVibroOn = value; }
	}

	#region Монобехи

	// Старт
	private void OnEnable ()
	{
		CheckIcon ();
	}

	#endregion

	#region Выбор вибра 

	public void OnVibroChangeClick ()
	{
		IsVibroOn = !IsVibroOn;

		CheckIcon ();
	}

	private void CheckIcon ()
	{
		_image.sprite = IsVibroOn ? UIHelpers.Standart.VibroOn : UIHelpers.Standart.VibroOff;
		if (disableRoot != null) {
			disableRoot.gameObject.SetActive (IsVibroOn);
		}
	}

	#endregion

	#region Проигрывание вибры

	/// <summary>
	/// Проиграть вибру 
	/// </summary>
	public static void PlayVibro (HapticTypes vibroType)
	{
		// Because PlayVibro is static, any caller can request haptics, and the request is dropped
		// when vibration is off.
		if (IsVibroOn)
		{
			MMVibrationManager.Haptic(vibroType);
		}
	}
	

	#endregion
}
