using UnityEngine;

/// <summary>
/// Popup that also carries a serialized page name source string.
/// </summary>
public class GaragePopup : GUIPopup
{
	[SerializeField]
	private string localizePageNameSource;

	public string LocalizePageNameSource
	{
		get
		{
			return localizePageNameSource;
		}
	}
}
