// Token: 0x020000A6 RID: 166
public enum DriverDropType
{
	// Token: 0x040004D5 RID: 1237
	Car,
	// Token: 0x040004D6 RID: 1238
	Driver,
	// Token: 0x040004D7 RID: 1239
	Base,
	Blow
}
