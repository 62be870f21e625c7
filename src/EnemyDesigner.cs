/*
 * Builds the labelled options for choosing the enemy's integer feature value.
 */
using System.Collections;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Rendering;

// Token: 0x0200007F RID: 127
public class EnemyDesigner : ActorDesigner
{
	// Token: 0x060003D0 RID: 976 RVA: 0x00A7A940 File Offset: 0x00A7A940
	private IEnumerable AccessoryOptions()
	{
		// Only 0 and 1 are offered here; EnemySpot treats values above 1 as distinct accessories.
		return new ValueDropdownList<int> { { none, 0 }, { gun, 1 } };
	}

	// Token: 0x060003D1 RID: 977 RVA: 0x00A7A9D4 File Offset: 0x00A7A9D4
	public EnemyDesigner()
	{
	}

	// Token: 0x04000282 RID: 642
	public int feature;

	// Token: 0x04000283 RID: 643
	private const string none = "[0] None";

	// Token: 0x04000284 RID: 644
	private const string gun = "[1] Gun";
}
