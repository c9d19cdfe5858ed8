/// <summary>
/// Finds the first component of a type on this object or its children, inactive ones included.
/// </summary>
public class PanelField : BaseMonoBehaviour
{
	public T GetBehaviour<T>()
	{
		return GetComponentInChildren<T>(true);
	}
}
