/*
 * Shop tab base that shows or hides itself by toggling its GameObject and takes its page name key
 * from the linked GaragePopup.
 */
using UnityEngine;

public class ShopTabBase : BaseMonoBehaviour
{
	public virtual void ShowFullPopup()
	{
		base.gameObject.SetActive(true);
	}

	public string GetPageLocalizeName()
	{
		return this.mainPopupLink.LocalizePageNameSource;
	}

	public virtual void HideFullPopup()
	{
		base.gameObject.SetActive(false);
	}

	public virtual void OnSelectTab()
	{
	}

	public virtual void OnUnSelectTab()
	{
	}

	protected virtual void OnEnable()
	{
	}

	/// <summary>
	/// Disabling goes through HideFullPopup so that overridden hide logic also runs.
	/// </summary>
	protected virtual void OnDisable()
	{
		this.HideFullPopup();
	}

	[SerializeField]
	protected GaragePopup mainPopupLink;
}
