using System;
using System.Runtime.CompilerServices;

// Token: 0x02000164 RID: 356
[Serializable]
public class DifficultyAndScore
{
	// Token: 0x04000912 RID: 2322
	public MissionDifficulty dType;

	// Token: 0x04000913 RID: 2323
	public int score;
}
