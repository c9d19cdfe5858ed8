using System;
using System.Runtime.CompilerServices;

// Token: 0x020000B1 RID: 177
[Serializable]
public class DriverConfig
{
	// Token: 0x04000527 RID: 1319
	public AnimationType driverType;

	// Token: 0x04000528 RID: 1320
	public CarDriverBase driver;
}
