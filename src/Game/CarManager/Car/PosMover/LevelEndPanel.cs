/// <summary>
/// Level end panel with a settable win flag.
/// </summary>
public class LevelEndPanel : BaseMonoBehaviour
{
	public bool IsWin { get; set; }
}
