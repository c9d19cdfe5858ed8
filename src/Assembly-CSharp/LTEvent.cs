using System.Runtime.CompilerServices;

// Token: 0x02000063 RID: 99
public class LTEvent
{
	// Token: 0x0400029D RID: 669
	public int id;

	// Token: 0x0400029E RID: 670
	public object data;
}
