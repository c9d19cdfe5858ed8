using System;
using System.Runtime.CompilerServices;

// Token: 0x020000F9 RID: 249
[Serializable]
public class EditorSavedConfigs
{
	// Token: 0x04000689 RID: 1673
	public string name;

	// Token: 0x0400068A RID: 1674
	public string config;
}
