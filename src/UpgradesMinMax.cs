using System;
using System.Collections.Generic;
using UnityEngine;

// Token: 0x020000F3 RID: 243
[Serializable]
public class UpgradesMinMax
{
	// Token: 0x04000544 RID: 1348
	public List<UpgradeLimits> minMax;
}
