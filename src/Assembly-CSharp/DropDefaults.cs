using System;
using System.Collections.Generic;

// Token: 0x02000105 RID: 261
[Serializable]
public class DropDefaults
{
	// Token: 0x040006DD RID: 1757
	public DropType type;

	// Token: 0x040006DE RID: 1758
	public List<PushDrop> _pushConfigs;

	// Token: 0x040006DF RID: 1759
	public List<RotateDrop> _rotateConfigs;
}
