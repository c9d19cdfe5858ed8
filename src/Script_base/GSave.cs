/// <summary>
/// Shared save access to player data, tutorial state and the current level read from
/// ApplicationManager.
/// </summary>
public class GSave
{
    public static GSave Instance { get; } = new GSave();

    public PlayerDataProvider PlayerDataProvider { get; } = new PlayerDataProvider();
    public TutorialState Tutorial { get; } = new TutorialState();
    public int level => ApplicationManager.Instance.CurrentLevel;
}
