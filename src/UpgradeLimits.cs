using System;
using UnityEngine;

// Token: 0x020000F2 RID: 242
[Serializable]
public class UpgradeLimits
{
	/// <summary>
	/// The reference stability of the steadiest gun; stability bars are scaled against five times it.
	/// </summary>
	public const float MAX_FREF_GUNSTAB = 1f;

	// Token: 0x04000541 RID: 1345
	public Upgrade.Type upgrade;

	// Token: 0x04000542 RID: 1346
	public int min;

	// Token: 0x04000543 RID: 1347
	public int max;
}
