/*
 * Raises the static OnTitleAction event when the shop title is clicked.
 */
using System;

public class ShopMenu : BaseMonoBehaviour
{
	public static event Action OnTitleAction;

	public void OnTitleClick()
	{
		OnTitleAction?.Invoke();
	}
}
