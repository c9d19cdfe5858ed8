/*
 * Shows or hides the UI buttons layer by setting its object active or inactive.
 */
using UnityEngine;

public class UIController : MonoBehaviourSingleton<UIController>
{
	[SerializeField]
	private RectTransform uiButtonsLayer;

	public void HideUiButtonsLayer()
	{
		uiButtonsLayer.gameObject.SetActive(false);
	}

	public void ShowUiButtonsLayer()
	{
		uiButtonsLayer.gameObject.SetActive(true);
	}
}
