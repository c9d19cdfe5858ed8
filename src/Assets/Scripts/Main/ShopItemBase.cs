/// <summary>
/// Shop item base whose selection and removal hooks default to no-ops.
/// </summary>
public class ShopItemBase : BaseMonoBehaviour
{
	public virtual void SelectItem(bool select)
	{
	}

	public virtual void OnRemove()
	{
	}
}
