using System.Runtime.CompilerServices;

// Token: 0x02000123 RID: 291
public class DecorAndUpgradeLevel
{
	// Token: 0x04000747 RID: 1863
	public string decorName;

	// Token: 0x04000748 RID: 1864
	public int currentLevel;
}
