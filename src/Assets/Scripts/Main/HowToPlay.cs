/*
 * Counts customization clicks in PlayerPrefs, adding one to a stored count that starts at zero.
 */
using UnityEngine;

public class HowToPlay : BaseMonoBehaviour
{
	private const string ALL_CUSTOMIZATION_CLICKED = "allCustomizationClicked";

	public void AllCustomizatinClickedParameter()
	{
		PlayerPrefs.SetInt(ALL_CUSTOMIZATION_CLICKED, PlayerPrefs.GetInt(ALL_CUSTOMIZATION_CLICKED, 0) + 1);
	}
}
