using System;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using UnityEngine;

// Token: 0x020000F5 RID: 245
[Serializable]
public class GunConfig
{
	// Token: 0x0400066C RID: 1644
	public GunType type;

	// Token: 0x0400066D RID: 1645
	public float damage;

	// Token: 0x0400066E RID: 1646
	public float blowDamage;

	// Token: 0x0400066F RID: 1647
	public float shotCD;

	// Token: 0x04000670 RID: 1648
	public float shotFlySpeed;

	// Token: 0x04000671 RID: 1649
	public int clipSize;

	// Token: 0x04000672 RID: 1650
	[JsonIgnore]
	[HideInInspector]
	public int clipLeft;

	// Token: 0x04000673 RID: 1651
	public float reloadCD;

	// Token: 0x04000674 RID: 1652
	public float shotDelay;

	public int cost;

	public float cooldown;

	public GunProgress Progress = new GunProgress();

	public int Stars;

	public string GunName;

	public WeaponType WeaponType;

	public bool Allowed;

	[JsonIgnore]
	public GunBase link;

	public GunConfig()
	{
	}

	public GunConfig(GunType type, int cost, float cooldown, GunBase link)
	{
		this.type = type;
		this.cost = cost;
		this.cooldown = cooldown;
		this.link = link;
	}
}
