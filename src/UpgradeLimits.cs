using System;
using UnityEngine;

// Token: 0x020000F2 RID: 242
[Serializable]
public class UpgradeLimits
{
	// Token: 0x04000541 RID: 1345
	public Upgrade.Type upgrade;

	// Token: 0x04000542 RID: 1346
	public float min;

	// Token: 0x04000543 RID: 1347
	public float max;
}
