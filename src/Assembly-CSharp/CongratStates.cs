// Token: 0x0200012B RID: 299
public enum CongratStates
{
	// Token: 0x0400078E RID: 1934
	None,
	// Token: 0x0400078F RID: 1935
	Claim,
	// Token: 0x04000790 RID: 1936
	GetNewCar,
	// Token: 0x04000791 RID: 1937
	BossReward,
	// Token: 0x04000792 RID: 1938
	BossRewardTaken,
	// Token: 0x04000793 RID: 1939
	TutorComplete,
	// Token: 0x04000794 RID: 1940
	ClaimX3,
	// Token: 0x04000795 RID: 1941
	ClaimX3Done
}
