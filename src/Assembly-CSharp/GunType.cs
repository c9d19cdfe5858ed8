// Token: 0x020000F4 RID: 244
public enum GunType
{
	// Token: 0x04000659 RID: 1625
	None,
	// Token: 0x0400065A RID: 1626
	MachineGun,
	// Token: 0x0400065B RID: 1627
	BoomR,
	// Token: 0x0400065C RID: 1628
	FlameThrower,
	// Token: 0x0400065D RID: 1629
	Minigun,
	// Token: 0x0400065E RID: 1630
	HawkX2,
	// Token: 0x0400065F RID: 1631
	RX4,
	// Token: 0x04000660 RID: 1632
	ModelG,
	// Token: 0x04000661 RID: 1633
	MrRed,
	// Token: 0x04000662 RID: 1634
	Plasmagun,
	// Token: 0x04000663 RID: 1635
	LightningGun,
	// Token: 0x04000664 RID: 1636
	Pulse,
	// Token: 0x04000665 RID: 1637
	ZBeam,
	// Token: 0x04000666 RID: 1638
	LaserMG,
	// Token: 0x04000667 RID: 1639
	Freezer,
	// Token: 0x04000668 RID: 1640
	Toxic,
	// Token: 0x04000669 RID: 1641
	GBombs,
	// Token: 0x0400066A RID: 1642
	Volt,
	// Token: 0x0400066B RID: 1643
	Waver,
	Stock,
	Gun1,
	Gun2,
	Gun3,
	Gun4
}
