using System.Runtime.CompilerServices;
using UnityEngine;

// Token: 0x020000F6 RID: 246
public class GunCd
{
	// Token: 0x04000675 RID: 1653
	public GunType type;

	// Token: 0x04000676 RID: 1654
	public float fullCd;

	// Token: 0x04000677 RID: 1655
	public float leftCd;

	public Coroutine link;

	public GunCd(GunType type, Coroutine link)
	{
		this.type = type;
		this.link = link;
	}
}
