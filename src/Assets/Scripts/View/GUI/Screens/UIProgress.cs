/// <summary>
/// Component with no members beyond those of BaseMonoBehaviour.
/// </summary>
public class UIProgress : BaseMonoBehaviour
{
}
