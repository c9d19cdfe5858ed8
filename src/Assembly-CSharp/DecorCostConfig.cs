using System;
using System.Collections.Generic;

// Token: 0x02000122 RID: 290
[Serializable]
public class DecorCostConfig
{
	// Token: 0x04000745 RID: 1861
	public CarDecorType type;

	// Token: 0x04000746 RID: 1862
	public List<List<int>> cost;
}
