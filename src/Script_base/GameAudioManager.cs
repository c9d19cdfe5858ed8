/// <summary>
/// Exposes the SoundManager singleton as Sounds.
/// </summary>
public class GameAudioManager : MonoBehaviourSingleton<GameAudioManager>
{
    public SoundManager Sounds => SoundManager.Instance;
}
