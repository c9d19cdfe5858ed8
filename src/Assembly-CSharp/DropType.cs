// Token: 0x02000102 RID: 258
public enum DropType
{
	// Token: 0x040006D1 RID: 1745
	None,
	// Token: 0x040006D2 RID: 1746
	LeftPart,
	// Token: 0x040006D3 RID: 1747
	RightPart,
	// Token: 0x040006D4 RID: 1748
	CentrePart
}
