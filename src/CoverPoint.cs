using DG.Tweening;
using UnityEngine;

// Token: 0x0200007B RID: 123
public class CoverPoint : PointOfInterest
{
	// Token: 0x060003B3 RID: 947 RVA: 0x00AEEF10 File Offset: 0x00AEEF10
	protected override void OnDrawGizmos()
	{
	}

	// Token: 0x060003B4 RID: 948 RVA: 0x00AEF000 File Offset: 0x00AEF000
	public CoverPoint()
	{
	}

	// Token: 0x0400026D RID: 621
	public bool canBeRandom;
}
