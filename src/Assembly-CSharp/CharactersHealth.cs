using System;
using System.Runtime.CompilerServices;

// Token: 0x020000AE RID: 174
[Serializable]
public class CharactersHealth
{
	// Token: 0x0400050D RID: 1293
	public AnimationType type;

	// Token: 0x0400050E RID: 1294
	public float charHealth;

	// Token: 0x0400050F RID: 1295
	public float rollChance;

	// Token: 0x04000510 RID: 1296
	public int levelOpen;
}
