/// <summary>
/// Singleton with no members beyond those of MonoBehaviourSingleton.
/// </summary>
public class MultiTouchController : MonoBehaviourSingleton<MultiTouchController>
{
}
