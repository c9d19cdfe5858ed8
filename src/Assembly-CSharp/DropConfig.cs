using System;
using System.Runtime.CompilerServices;

// Token: 0x02000106 RID: 262
[Serializable]
public class DropConfig
{
	// Token: 0x040006E0 RID: 1760
	public bool enabled;

	// Token: 0x040006E1 RID: 1761
	public bool onFinish;
}
