/// <summary>
/// Player car view component with no members of its own.
/// </summary>
public class CarViewPlayer : BaseMonoBehaviour
{
}
