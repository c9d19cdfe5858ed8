using System;
using System.Runtime.CompilerServices;

// Token: 0x02000103 RID: 259
[Serializable]
public class DriverDropSet
{
	// Token: 0x040006D5 RID: 1749
	public AnimationType type;

	// Token: 0x040006D6 RID: 1750
	public DriverDropConfig driverKilled;

	// Token: 0x040006D7 RID: 1751
	public DriverDropConfig carKilled;

	// Token: 0x040006D8 RID: 1752
	public DriverDropConfig baseKilled;
}
