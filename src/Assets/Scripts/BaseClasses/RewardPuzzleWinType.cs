/// <summary>
/// Two reward kinds: Light has value zero, Hard has value one.
/// </summary>
public enum RewardPuzzleWinType
{
	Light,
	Hard
}
