/// <summary>
/// Static store of the chosen RewardPuzzleWinType, which defaults to Light.
/// </summary>
public static class GlobalController
{
	public static RewardPuzzleWinType WatchRewardType { get; set; }
}
