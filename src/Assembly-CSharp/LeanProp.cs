// Token: 0x0200005C RID: 92
public enum LeanProp
{
	// Token: 0x04000245 RID: 581
	position,
	// Token: 0x04000246 RID: 582
	localPosition,
	// Token: 0x04000247 RID: 583
	x,
	// Token: 0x04000248 RID: 584
	y,
	// Token: 0x04000249 RID: 585
	z,
	// Token: 0x0400024A RID: 586
	localX,
	// Token: 0x0400024B RID: 587
	localY,
	// Token: 0x0400024C RID: 588
	localZ,
	// Token: 0x0400024D RID: 589
	scale,
	// Token: 0x0400024E RID: 590
	color
}
