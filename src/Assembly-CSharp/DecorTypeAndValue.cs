// Token: 0x02000121 RID: 289
public class DecorTypeAndValue
{
	// Token: 0x04000743 RID: 1859
	public CarDecorType type;

	// Token: 0x04000744 RID: 1860
	public string val;
}
