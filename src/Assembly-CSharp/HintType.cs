// Token: 0x02000140 RID: 320
public enum HintType
{
	// Token: 0x0400080B RID: 2059
	None,
	// Token: 0x0400080C RID: 2060
	Shoot,
	// Token: 0x0400080D RID: 2061
	Dodge
}
