using UnityEngine;

// Token: 0x02000134 RID: 308
public enum UI
{
	// Token: 0x04000689 RID: 1673
	Invalid,
	// Token: 0x0400068A RID: 1674
	Gameplay,
	// Token: 0x0400068B RID: 1675
	LevelCompleted,
	// Token: 0x0400068C RID: 1676
	LevelFailed,
	// Token: 0x0400068D RID: 1677
	QuitGame,
	// Token: 0x0400068E RID: 1678
	Objectives,
	// Token: 0x0400068F RID: 1679
	Upgrades,
	// Token: 0x04000690 RID: 1680
	Settings,
	// Token: 0x04000691 RID: 1681
	SkinUnlocked,
	// Token: 0x04000692 RID: 1682
	RateUs,
	// Token: 0x04000693 RID: 1683
	ChestRoom,
	// Token: 0x04000694 RID: 1684
	Inventory,
	// Token: 0x04000695 RID: 1685
	NewTypeUnlocked,
	// Token: 0x04000696 RID: 1686
	NoAdsOffer,
	// Token: 0x04000697 RID: 1687
	Pause,
	// Token: 0x04000698 RID: 1688
	GemChestRoom,
	// Token: 0x04000699 RID: 1689
	Exit,
	// Token: 0x0400069A RID: 1690
	EpicSkinUnlocked,
	Loading,
	Tutorial
}
