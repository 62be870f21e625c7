using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;
using UnityEngine.UI;

// Token: 0x02000126 RID: 294
public static class The
{
	// Token: 0x04000630 RID: 1584
	public static GameResources Resources;

	// Token: 0x04000631 RID: 1585
	public static Sounds UISounds;

	// Token: 0x04000632 RID: 1586
	public static Controls Controls;

	// Token: 0x04000633 RID: 1587
	public static CinemaCameraController Camera;

	// Token: 0x04000634 RID: 1588
	public static AIDirector Director;

	// Token: 0x04000635 RID: 1589
	public static ObjectivesTracker Tracker;

	// Token: 0x04000636 RID: 1590
	public static UIController UI;

	// Token: 0x04000637 RID: 1591
	public static UnityEngine.Canvas TopUI;

	// Token: 0x04000638 RID: 1592
	public static UICurrencies Currency;

	// Token: 0x04000639 RID: 1593
	public static UnityEngine.Camera UICamera;

	// Token: 0x0400063A RID: 1594
	public static WorldCanvas WorldCanvas;

	// Token: 0x0400063B RID: 1595
	public static Gameplay Gameplay;

	// Token: 0x0400063C RID: 1596
	public static UIWorldFloatingTexts WorldTexts;

	// Token: 0x0400063D RID: 1597
	public static UIWorldFloatingTexts DamageTexts;

	// Token: 0x0400063E RID: 1598
	public static UIGemShop Shop;
}
