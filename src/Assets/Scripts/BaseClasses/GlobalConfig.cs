/// <summary>
/// Общие настройки игры
/// </summary>
public static class GlobalConfig
{
	// Сколько ждем загрузки видео
	public const float waitVideoDelay = 3f;

	public const string rewardVideo_Win_Placement = "rewardVideo_Win";
}
