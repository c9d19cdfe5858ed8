using System;
using System.Runtime.CompilerServices;

// Token: 0x02000165 RID: 357
[Serializable]
public class DifficultyReward
{
	// Token: 0x04000914 RID: 2324
	public MissionDifficulty type;

	// Token: 0x04000915 RID: 2325
	public int reward;
}
