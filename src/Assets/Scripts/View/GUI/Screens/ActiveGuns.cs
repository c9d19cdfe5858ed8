/// <summary>
/// Component with no members beyond those of BaseMonoBehaviour.
/// </summary>
public class ActiveGuns : BaseMonoBehaviour
{
}
