/// <summary>
/// True while ApplicationManager's tutorial flag is not saved as done.
/// </summary>
public class TutorialState
{
    public bool NotFinished => !ApplicationManager.IsTutorialCompleted;
}
