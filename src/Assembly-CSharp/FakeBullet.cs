using System.Runtime.CompilerServices;
using UnityEngine;

// Token: 0x020000E2 RID: 226
public class FakeBullet
{
	// Token: 0x04000644 RID: 1604
	public ShootHitType type;

	// Token: 0x04000645 RID: 1605
	public Vector3 hitPos;

	// Token: 0x04000646 RID: 1606
	public ShootListener listener;

	// Token: 0x04000647 RID: 1607
	public bool target;

	// Token: 0x04000648 RID: 1608
	public float finishTime;
}
