using System;
using UnityEngine;

// Token: 0x020000CE RID: 206
[Serializable]
public class EnemyBaseCharSlot
{
	// Token: 0x040005E6 RID: 1510
	public bool rolled;

	// Token: 0x040005E7 RID: 1511
	public AnimationType type;

	// Token: 0x040005E8 RID: 1512
	public Transform carSlot;

	// Token: 0x040005E9 RID: 1513
	public ShootListener waitForPart;

	// Token: 0x040005EA RID: 1514
	public CharacterSocketBaseGun socket;
}
