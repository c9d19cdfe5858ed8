/*
 * Holds a localization key and a cached Text reference, with an OnEnable hook for applying it.
 */
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class LocalizeOnEnable : MonoBehaviour
{
	[SerializeField]
	private string key;

	private Text textField;

	private Text TextField
	{
		get
		{
			return null;
		}
	}

	private void OnEnable()
	{
	}
}
