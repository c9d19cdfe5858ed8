/// <summary>
/// On the player's death, shows the level end panel and pauses the game.
/// </summary>
public class GameManager : MonoBehaviourSingleton<GameManager>
{
	public void OnPlayerDied()
	{
		PanelManager.Instance.LevelEnd.gameObject.SetActive(true);
		PauseManager.Pause();
	}
}
