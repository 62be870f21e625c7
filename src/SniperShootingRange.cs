using System;
using UnityEngine;

// Token: 0x0200008C RID: 140
[Flags]
public enum SniperShootingRange
{
	// Token: 0x040002B0 RID: 688
	Short = 2,
	// Token: 0x040002B1 RID: 689
	Medium = 4,
	Direct_Vision = 8,
	No_Sniper = 16
}
